// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A casement whose outline is a polygon over its nodes (a rectangle until corners are moved).</summary>
    [Serializable]
    public class CasementPolygon : Casement
    {
        public CasementPolygon(Construction construction) : base(construction)
        {
        }

    }
}
