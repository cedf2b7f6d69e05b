using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of a chimney.
    /// </summary>
    public class BaseInformationChimney
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationChimney(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            Width = information.FeatureList[2];
            Depth = information.FeatureList[3];
            Height = information.FeatureList[4];
            CrossSectArea = information.FeatureList[5];
            LateralArea = information.FeatureList[6];
            Volume = information.FeatureList[7];
        }

        public string Identifier { get; set; }

        public string Width { get; set; }

        public string Depth { get; set; }

        public string Height { get; set; }

        public string CrossSectArea { get; set; }

        public string LateralArea { get; set; }

        public string Volume { get; set; }
    }
}
