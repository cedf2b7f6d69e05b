using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// A floor layer of a room: layer name, material, thickness and volume.
    /// </summary>
    public class BaseInformationRoomFloorLayer
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationRoomFloorLayer(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[1];
            FloorType = information.FeatureList[2];
            Thickness = information.FeatureList[3];
            Volume = information.FeatureList[4];
        }

        public string Identifier { get; set; }

        public string FloorType { get; set; }

        public string Thickness { get; set; }

        public string Volume { get; set; }
    }
}
