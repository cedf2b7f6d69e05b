using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of a ceiling and its layers.
    /// </summary>
    public class BaseInformationCeiling
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationCeiling(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            Area = information.FeatureList[2];
            Thickness = information.FeatureList[3];
            Volume = information.FeatureList[4];
        }

        public string Identifier { get; set; }

        public string Area { get; set; }

        public string Thickness { get; set; }

        public string Volume { get; set; }

        public List<BaseInformationCeilingLayer> CeilLayerInfoList { get; set; } = new List<BaseInformationCeilingLayer>();
    }
}
