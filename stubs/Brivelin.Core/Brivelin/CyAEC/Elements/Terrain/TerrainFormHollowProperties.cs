// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a hollow: its rectangle and height.</summary>
    [Serializable]
    public class TerrainFormHollowProperties : TerrainRectShaperProperties
    {
        public TerrainFormHollowProperties() : base(typeof(TerrainFormHollow))
        {
        }
    }
}
