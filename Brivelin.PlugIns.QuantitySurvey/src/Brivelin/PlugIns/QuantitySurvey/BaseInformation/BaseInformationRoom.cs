using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// The quantities of a room, its floor layers and the wall faces around it.
    /// </summary>
    public class BaseInformationRoom
    {
        /// <summary>
        /// Takes the values from the row that the quantity node wrote (see its CreateElementInfo).
        /// </summary>
        public BaseInformationRoom(AnyBaseInformation information)
        {
            RoomName = information.FeatureList[1];
            RoomHeight = information.FeatureList[2];
            RoomArea = information.FeatureList[3];
            RoomCeilingArea = information.FeatureList[4];
            RoomVolume = information.FeatureList[5];
        }

        public string RoomName { get; set; }

        public string RoomHeight { get; set; }

        public string RoomArea { get; set; }

        public string RoomCeilingArea { get; set; }

        public string RoomVolume { get; set; }

        public List<BaseInformationRoomFloorLayer> FloorLayerInfoList { get; set; } = new List<BaseInformationRoomFloorLayer>();

        public List<BaseInformationRoomWallFaces> WallFacesInfoList { get; set; } = new List<BaseInformationRoomWallFaces>();
    }
}
