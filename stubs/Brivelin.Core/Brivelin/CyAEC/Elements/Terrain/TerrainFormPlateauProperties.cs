// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The properties of a plateau: its rectangle and height.</summary>
    [Serializable]
    public class TerrainFormPlateauProperties : TerrainRectShaperProperties
    {
        public TerrainFormPlateauProperties() : base(typeof(TerrainFormPlateau))
        {
        }
    }
}
