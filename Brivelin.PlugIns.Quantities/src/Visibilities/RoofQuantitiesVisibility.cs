/*
 * Describes how roof shapes, rather than whole roofs, are measured and shown: as area or as
 * volume. The constructor passes BaseRoofShape, the Plane level type and the quantity kind to
 * QuantitiesVisibility, then sets a display name and, for areas, drawing flags. Every constructor
 * ends by filling the lists of types drawn transparent or hidden. There is no state of its own, so
 * copying and serialization only rebuild those lists.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring roof shapes: area or volume.
    /// </summary>
    [Serializable]
    public class RoofQuantitiesVisibility : QuantitiesVisibility
    {
        #region construction

        /// <summary>
        /// Volume gets no drawing flags. Every other type is named as an area and drawn in top and
        /// 3D views.
        /// </summary>
        public RoofQuantitiesVisibility(QuantitiesType type)
            : base(typeof(BaseRoofShape), (int)QuantitiesVisibility.LevelType.Plane, (int)QuantitiesVisibility.LevelSubType.None, type)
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
        public RoofQuantitiesVisibility(RoofQuantitiesVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }

            PopulateClippingObjectLists();
        }

        protected RoofQuantitiesVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        public override object[] Params
        {
            get
            {
                // Area gets a one-element array holding null; any other type gets null.
                return QuantitiesType == QuantitiesType.Area ? new object[1] : null;
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new RoofQuantitiesVisibility(this);
        }

        #region private methods

        /// <summary>
        /// Both roofs and roof shapes are hidden. Dormer types appear in neither list.
        /// </summary>
        private void PopulateClippingObjectLists()
        {
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseSupport));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseWall));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseChimney));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseCeiling));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFloor));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFoundation));

            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseRoof));
            objectsToBeInvisible.Add(typeof(BaseRoofShape));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
