/*
 * Plain data models for facade surveys: BuildingFacadesCollectionItem pairs a building name with
 * its list of FacadeWallInfoCollection entries, and FacadeWallInfo holds one wall's name, length,
 * width, height, area and full area as settable values with no computation of its own.
 */
using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.Facade
{
    /// <summary>
    /// Represents model for Wall List Collection Item
    /// </summary>
    public class BuildingFacadesCollectionItem
    {
        public BuildingFacadesCollectionItem(string buildingName, List<FacadeWallInfoCollection> facadeWallInfoCollection)
        {
            BuildingName = buildingName;
            FacadeWallInfoCollection = facadeWallInfoCollection;
        }

        public string BuildingName { get; set; }
        public List<FacadeWallInfoCollection> FacadeWallInfoCollection { get; set; }
    }

    /// <summary>
    /// Represents model for Wall List
    /// </summary>
    public class FacadeWallInfo
    {
        public string Name { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Area { get; set; }
        public double FullArea { get; set; }
    }
}
