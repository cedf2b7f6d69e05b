// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A symbol: a foil of 2D objects placed as one.</summary>
    [Serializable]
    public class BSymbol : BFoil
    {
        public V2DObjectList V2DObjects { get; } = new V2DObjectList();
    }
}
