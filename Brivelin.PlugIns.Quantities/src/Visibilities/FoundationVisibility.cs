/*
 * Describes how foundations are measured and shown: as area or as volume. The constructor passes
 * the foundation type, the Plane level type and the quantity kind to QuantitiesVisibility, then
 * sets a display name and, for areas, drawing flags. Every constructor ends by filling the lists
 * of types drawn transparent or hidden. There is no state of its own, so copying and serialization
 * only rebuild those lists.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring foundations: area or volume.
    /// </summary>
    [Serializable]
    public class FoundationVisibility : QuantitiesVisibility
    {
        #region construction

        /// <summary>
        /// Volume gets no drawing flags. Every other type, Length included, is named as an area and
        /// drawn in top and 3D views.
        /// </summary>
        public FoundationVisibility(QuantitiesType type)
            : base(typeof(AEC.Elements.BaseFoundation), (int)QuantitiesVisibility.LevelType.Plane, (int)QuantitiesVisibility.LevelSubType.None, type)
        {
            if (type == QuantitiesType.Volume)
            {
                subTypeName = ResourceHelper.GetString("strVolume");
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
        public FoundationVisibility(FoundationVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }

            PopulateClippingObjectLists();
        }

        protected FoundationVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        /// <summary>
        /// Only Area gets a one-element array holding null. Volume and any other type get null,
        /// unlike floors, where length also gets a slot.
        /// </summary>
        public override object[] Params
        {
            get
            {
                return QuantitiesType == QuantitiesType.Area ? new object[1] : null;
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new FoundationVisibility(this);
        }

        #region private methods

        /// <summary>
        /// Only foundations and mesh objects are hidden. Floors and ceilings stay transparent, so
        /// the foundation can be seen through them.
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

            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseFoundation));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
