using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of one building and its stories.
    /// </summary>
    public class BuildingQuantityInformation
    {
        public BuildingQuantityInformation()
        {
        }

        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BuildingQuantityInformation(AnyBaseInformation information)
        {
            BuildingName = information.FeatureList[1];
            Height = information.FeatureList[2];
            Area = information.FeatureList[3];
            Volume = information.FeatureList[4];
        }

        public string BuildingName { get; set; }

        public string Height { get; set; }

        public string Area { get; set; }

        public string Volume { get; set; }

        public List<StoryQuantityInformation> StoryQuantityInfoList { get; set; } = new List<StoryQuantityInformation>();
    }
}
