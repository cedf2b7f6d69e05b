using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// A wall face of a room: wall name, length, height and area.
    /// </summary>
    public class BaseInformationRoomWallFaces
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationRoomWallFaces(AnyBaseInformation information)
        {
            Identifier = information.FeatureList[0];
            Length = information.FeatureList[1];
            Height = information.FeatureList[2];
            Area = information.FeatureList[3];
        }

        public string Identifier { get; set; }

        public string Length { get; set; }

        public string Height { get; set; }

        public string Area { get; set; }
    }
}
