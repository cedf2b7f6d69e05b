using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// A layer of a wall: layer name, material, thickness and volume.
    /// </summary>
    public class BaseInformationWallLayer
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationWallLayer(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            WallType = information.FeatureList[2];
            Thickness = information.FeatureList[5];
            Volume = information.FeatureList[7];
        }

        public string Identifier { get; set; }

        public string WallType { get; set; }

        public string Thickness { get; set; }

        public string Volume { get; set; }
    }
}
