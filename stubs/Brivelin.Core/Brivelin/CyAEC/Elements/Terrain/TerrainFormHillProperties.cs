// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a hill: its rectangle and height.</summary>
    [Serializable]
    public class TerrainFormHillProperties : TerrainRectShaperProperties
    {
        public TerrainFormHillProperties() : base(typeof(TerrainFormHill))
        {
        }
    }
}
