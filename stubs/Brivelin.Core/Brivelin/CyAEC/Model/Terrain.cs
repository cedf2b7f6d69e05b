// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The terrain of an environment: its foil, its top level and the terrain element, if one was made.</summary>
    [Serializable]
    public class Terrain
    {
        public Terrain(Document document)
        {
            Foil = new BFoil(document, "Terrain");
            TerrainObject = new TerrainObject(document, Foil);
            document.FoilShell.BaseObjectList.Add(TerrainObject);
        }

        public BFoil Foil { get; private set; }

        public double TopLevel { get; set; }

        /// <summary>The terrain element, over the terrain foil.</summary>
        public TerrainObject TerrainObject { get; set; }

        /// <summary>The elements laid into the terrain (beds, paths, terraces, water), in the terrain foil.</summary>
        public System.Collections.Generic.List<Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement> TerrainElements
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Brivelin.CyAEC.Elements.Terrain.BaseTerrainElement>(Foil.BaseObjectList)); }
        }
    }
}
