using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of a support.
    /// </summary>
    public class BaseInformationSupport
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationSupport(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            SuppType = information.FeatureList[2];
            Width = information.FeatureList[3];
            Depth = information.FeatureList[4];
            Height = information.FeatureList[5];
            LateralArea = information.FeatureList[6];
            Volume = information.FeatureList[7];
        }

        public string Identifier { get; set; }

        public string SuppType { get; set; }

        public string Width { get; set; }

        public string Depth { get; set; }

        public string Height { get; set; }

        public string LateralArea { get; set; }

        public string Volume { get; set; }
    }
}
