using System.Collections.Generic;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.Terrain.Excavation
{
    public partial class ExcavationProperties
    {
        /// <summary>
        /// The excavations of buildings, foundations, strip foundations and subtraction bodies,
        /// null until LoadExcavationData ran.
        /// </summary>
        internal List<ExcavationInfo> ExcavationData { get; private set; }

        /// <summary>The excavations of the terrain elements, filled with ExcavationData.</summary>
        internal List<ExcavationInfo> TerrainExcavationData { get; private set; }

        /// <summary>The excavations of the terrain elements for their page, null until CalculateExcavationList ran.</summary>
        internal List<ExcavationInfo> Excavations { get; private set; }

        /// <summary>The terrain in the excavation preview.</summary>
        internal ISceneNode terrainCopy
        {
            get { return PreviewExcavation; }
        }

        /// <summary>The terrain in the terrain elements' preview.</summary>
        internal ISceneNode terrainNode
        {
            get { return PreviewTerrain; }
        }

        /// <summary>Cuts the terrain by the buildings and other bodies, then by the terrain elements.</summary>
        internal void LoadExcavationData()
        {
            GetData();
            ExcavationData = List;
            CalculateExcavationList();
            TerrainExcavationData = Excavations;
        }

        internal void CalculateExcavationList()
        {
            GetTestData();
            Excavations = TestList;
        }

        /// <summary>Shows the terrain elements' excavations in their preview (once the terrain was cut).</summary>
        internal void PreviewExcavationSolids()
        {
            if (TerrainSolid != null)
            {
                ShowTestData();
            }
        }
    }
}
