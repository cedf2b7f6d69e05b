using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// A layer of a ceiling: layer name, material, thickness and volume.
    /// </summary>
    public class BaseInformationCeilingLayer
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationCeilingLayer(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            MatType = information.FeatureList[2];
            Thickness = information.FeatureList[3];
            Volume = information.FeatureList[4];
        }

        public string Identifier { get; set; }

        public string MatType { get; set; }

        public string Thickness { get; set; }

        public string Volume { get; set; }
    }
}
