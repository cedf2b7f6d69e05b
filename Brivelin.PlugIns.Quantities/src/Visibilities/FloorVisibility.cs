/*
 * Describes how floors are measured and shown: as area, length or volume. The constructor passes
 * the floor type, the Plane level type and the quantity kind to QuantitiesVisibility, then chooses
 * a display name and drawing flags from the kind. Every constructor ends by filling the lists of
 * types drawn transparent or hidden. There is no state of its own beyond the base, so copying and
 * serialization only rebuild those lists.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring floors: area, volume or length.
    /// </summary>
    [Serializable]
    public class FloorVisibility : QuantitiesVisibility
    {
        #region construction

        /// <summary>
        /// The index is always LevelType.Plane, so only the quantity type tells the measurements
        /// apart. Volume gets no drawing flags. Length, and every other value including Area, is
        /// drawn in top and 3D views.
        /// </summary>
        public FloorVisibility(QuantitiesType type)
            : base(typeof(AEC.Elements.BaseFloor), (int)QuantitiesVisibility.LevelType.Plane, (int)QuantitiesVisibility.LevelSubType.None, type)
        {
            if (type == QuantitiesType.Volume)
            {
                subTypeName = ResourceHelper.GetString("strVolume");
            }
            else if (type == QuantitiesType.Length)
            {
                subTypeName = ResourceHelper.GetString("strLength");
                drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            }
            else
            {
                subTypeName = ResourceHelper.GetString("strArea");
                drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            }
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// There are no fields of its own to copy; only the clipping lists are filled again.
        /// </summary>
        public FloorVisibility(FloorVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }

            PopulateClippingObjectLists();
        }

        protected FloorVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        /// <summary>
        /// Length and Area each get a one-element array whose only entry is null.
        /// </summary>
        public override object[] Params
        {
            get
            {
                // Area and length give one empty parameter slot; volume gives null.
                return QuantitiesType == QuantitiesType.Volume ? null : new object[1];
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new FloorVisibility(this);
        }

        #region private methods

        /// <summary>
        /// Floors and ceilings are both hidden here. Supports, walls, chimneys, roofs, dormers and
        /// foundations are drawn transparent.
        /// </summary>
        private void PopulateClippingObjectLists()
        {
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseSupport));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseWall));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseChimney));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseRoof));
            objectsToBeTransparent.Add(typeof(BaseRoofShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseDormer));
            objectsToBeTransparent.Add(typeof(BaseDormerShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFoundation));

            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseFloor));
            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseCeiling));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
