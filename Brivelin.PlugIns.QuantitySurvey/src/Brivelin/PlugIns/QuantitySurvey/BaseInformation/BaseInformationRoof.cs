using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The area and the edge lengths of a roof (empty where a roof has no such edge).
    /// </summary>
    public class BaseInformationRoof
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationRoof(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            RoofArea = information.FeatureList[2];
            RoofVergeLength = information.FeatureList[3];
            RoofEavesLength = information.FeatureList[4];
            RoofRidgeLength = information.FeatureList[5];
            RoofValleyLength = information.FeatureList[6];
            RoofAngleLength = information.FeatureList[7];
        }

        public string Identifier { get; set; }

        public string RoofArea { get; set; }

        public string RoofVergeLength { get; set; }

        public string RoofEavesLength { get; set; }

        public string RoofRidgeLength { get; set; }

        public string RoofValleyLength { get; set; }

        public string RoofAngleLength { get; set; }
    }
}
