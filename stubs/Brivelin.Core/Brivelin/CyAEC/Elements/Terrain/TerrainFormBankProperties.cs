// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a bank: its line, width and height.</summary>
    [Serializable]
    public class TerrainFormBankProperties : TerrainLineShaperProperties
    {
        public TerrainFormBankProperties() : base(typeof(TerrainFormBank))
        {
        }
    }
}
