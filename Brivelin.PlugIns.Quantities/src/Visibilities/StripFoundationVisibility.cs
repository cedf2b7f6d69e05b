/*
 * Describes how strip foundations are measured and shown: as one wall area kind drawn in sections
 * and 3D views, or as a volume. Each constructor passes the strip foundation type, an index and a
 * quantity kind to QuantitiesVisibility, sets a display name looked up from resources, and fills
 * the lists of types drawn transparent or hidden. The area type is the only state of its own; it
 * is copied, serialized under AreaType and handed on through Params.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring strip foundations: an area type as with walls, or volume.
    /// </summary>
    [Serializable]
    public class StripFoundationVisibility : QuantitiesVisibility
    {
        /// <summary>
        /// Uses the wall area enum. Only the area constructor sets it, and the volume constructor
        /// leaves it at the enum default.
        /// </summary>
        private AEC.Elements.WallAreaType areaType;

        #region construction

        /// <summary>
        /// The wall area type is the index, and its enum name is appended to strWallArea, so the
        /// display names are the wall area resource strings.
        /// </summary>
        public StripFoundationVisibility(AEC.Elements.WallAreaType areaType)
            : base(typeof(AEC.Elements.BaseStripFoundation), (int)areaType, (int)QuantitiesVisibility.LevelSubType.None, QuantitiesType.Area)
        {
            this.areaType = areaType;
            subTypeName = ResourceHelper.GetString("strWallArea" + areaType.ToString());
            drawingFlags = DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Index -1 marks the volume measurement. This constructor does not assign drawingFlags.
        /// </summary>
        public StripFoundationVisibility()
            : base(typeof(AEC.Elements.BaseStripFoundation), -1, (int)QuantitiesVisibility.LevelSubType.None, QuantitiesType.Volume)
        {
            subTypeName = ResourceHelper.GetString("strVolume");
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Copies the area type and refills the clipping lists; Clone relies on this.
        /// </summary>
        public StripFoundationVisibility(StripFoundationVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }
            areaType = source.areaType;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// AreaType must match the key written in GetObjectData.
        /// </summary>
        protected StripFoundationVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            areaType = (AEC.Elements.WallAreaType)info.GetValue("AreaType", typeof(AEC.Elements.WallAreaType));
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        public override object[] Params
        {
            get
            {
                // Only area measurements pass their area type on; volumes get null.
                return QuantitiesType == QuantitiesType.Area ? new object[1] { areaType } : null;
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new StripFoundationVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AreaType", areaType);
        }

        #region private methods

        /// <summary>
        /// Only strip foundations and mesh objects are hidden. BaseFoundation appears in neither
        /// list, while walls, floors and roofs are transparent.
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

            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseStripFoundation));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
