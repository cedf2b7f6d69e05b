using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of a door.
    /// </summary>
    public class BaseInformationDoor
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationDoor(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            Width = information.FeatureList[2];
            Height = information.FeatureList[3];
            Depth = information.FeatureList[4];
            OpeningArea = information.FeatureList[5];
            Volume = information.FeatureList[6];
        }

        public string Identifier { get; set; }

        public string Width { get; set; }

        public string Height { get; set; }

        public string Depth { get; set; }

        public string OpeningArea { get; set; }

        public string Volume { get; set; }
    }
}
