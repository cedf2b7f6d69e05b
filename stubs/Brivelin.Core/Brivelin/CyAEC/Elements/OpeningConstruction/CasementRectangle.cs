// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A rectangular casement.</summary>
    [Serializable]
    public class CasementRectangle : Casement
    {
        public CasementRectangle(Construction construction) : base(construction)
        {
        }

    }
}
