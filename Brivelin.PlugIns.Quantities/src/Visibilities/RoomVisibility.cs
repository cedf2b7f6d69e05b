/*
 * Describes how rooms are measured and shown: as one room area kind or one room volume kind. Each
 * constructor turns its enum into an index, uses the Rooms level subtype and a quantity kind for
 * QuantitiesVisibility, and builds the display name from the enum name. Every constructor then
 * fills the lists of types drawn transparent or hidden. Both enum fields are copied, serialized
 * under AreaType and VolumeType, and one is handed on through Params.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring rooms: one of the room area types, or one of the volume types.
    /// </summary>
    [Serializable]
    public class RoomVisibility : QuantitiesVisibility
    {
        /// <summary>
        /// Set only by the area constructor; otherwise it keeps the enum default but is still
        /// copied and serialized.
        /// </summary>
        private AEC.Model.BRoom.AreaType areaType;
        /// <summary>
        /// Set only by the volume constructor; otherwise it keeps the enum default.
        /// </summary>
        private AEC.Model.BRoom.VolumeType volumeType;

        #region construction

        /// <summary>
        /// The area type is the index, and its enum name is appended to strRoomArea to form the
        /// resource key.
        /// </summary>
        public RoomVisibility(AEC.Model.BRoom.AreaType areaType)
            : base(typeof(AEC.Model.BRoom), (int)areaType, (int)QuantitiesVisibility.LevelSubType.Rooms, QuantitiesType.Area)
        {
            this.areaType = areaType;
            subTypeName = ResourceHelper.GetString("strRoomArea" + areaType.ToString());
            drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Volume indexes are 100 plus the volume type; for example, 2 gives 102. They stay apart
        /// from area indexes only while area values are below 100. Volumes get no drawing flags.
        /// </summary>
        public RoomVisibility(AEC.Model.BRoom.VolumeType volumeType)
            : base(typeof(AEC.Model.BRoom), 100 + (int)volumeType, (int)QuantitiesVisibility.LevelSubType.Rooms, QuantitiesType.Volume)
        {
            this.volumeType = volumeType;
            subTypeName = ResourceHelper.GetString("strRoomVolume" + volumeType.ToString());
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Copies both enum fields and refills the clipping lists.
        /// </summary>
        public RoomVisibility(RoomVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }
            areaType = source.areaType;
            volumeType = source.volumeType;
            PopulateClippingObjectLists();
        }

        protected RoomVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            areaType = (AEC.Model.BRoom.AreaType)info.GetValue("AreaType", typeof(AEC.Model.BRoom.AreaType));
            volumeType = (AEC.Model.BRoom.VolumeType)info.GetValue("VolumeType", typeof(AEC.Model.BRoom.VolumeType));
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        /// <summary>
        /// Any quantity type other than Area passes volumeType on.
        /// </summary>
        public override object[] Params
        {
            get
            {
                // Areas pass their area type on, volumes their volume type.
                return QuantitiesType == QuantitiesType.Area ? new object[1] { areaType } : new object[1] { volumeType };
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new RoomVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AreaType", areaType);
            info.AddValue("VolumeType", volumeType);
        }

        #region private methods

        /// <summary>
        /// No building element type is hidden, only mesh objects. Every structural type, floors and
        /// ceilings included, is drawn transparent.
        /// </summary>
        private void PopulateClippingObjectLists()
        {
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseSupport));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseWall));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseChimney));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseCeiling));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFloor));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseRoof));
            objectsToBeTransparent.Add(typeof(BaseRoofShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseDormer));
            objectsToBeTransparent.Add(typeof(BaseDormerShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFoundation));

            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
