// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a drain: its line, width and height.</summary>
    [Serializable]
    public class TerrainFormDrainProperties : TerrainLineShaperProperties
    {
        public TerrainFormDrainProperties() : base(typeof(TerrainFormDrain))
        {
        }
    }
}
