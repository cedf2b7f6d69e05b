/*
 * Defines a visibility entry for ceilings in either an area or a volume variant. While the entry
 * is visible, supports, walls, chimneys, roofs, dormers and their shapes are drawn transparent,
 * and floors, ceilings and mesh objects are hidden. Every constructor rebuilds these type lists,
 * so copied and deserialized instances recreate them instead of relying on stored contents.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyCore.Quantities;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Settings class for controlling the visibility of ceilings.
    /// </summary>
    [Serializable]
    public class CeilingVisibility : QuantitiesVisibility
    {
        #region construction

        public CeilingVisibility(QuantitiesType type)
            : base(typeof(AEC.Elements.BaseCeiling), (int)QuantitiesVisibility.LevelType.Plane, (int)QuantitiesVisibility.LevelSubType.None, type)
        {
            // Only Volume is treated specially; any other type, including Length, is labelled as
            // an area and gets the area drawing flags.
            if (type == QuantitiesType.Volume)
            {
                subTypeName = ResourceHelper.GetString("strVolume");
            }
            else
            {
                subTypeName = ResourceHelper.GetString("strArea");

                // Area entries are drawn in top and 3D views; volume entries keep the flags set by
                // the base class.
                drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            }

            PopulateClippingObjectLists();
            PopulateQuantitiesClippingObjectLists();
        }

        public CeilingVisibility(CeilingVisibility source)
            : base(source)
        {
            // Throws after the base constructor has already received the source.
            if (source == null) { throw new BaseArgumentNullException("source"); }

            PopulateClippingObjectLists();
            PopulateQuantitiesClippingObjectLists();
        }

        protected CeilingVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The type lists are not read from the stream but rebuilt here.
            PopulateClippingObjectLists();
            PopulateQuantitiesClippingObjectLists();
        }

        #endregion construction

        #region public properties

        public override object[] Params
        {
            get
            {
                // Area entries return a one-element array whose element is null; every other type
                // returns null.
                if (QuantitiesType == QuantitiesType.Area)
                {
                    return new object[1];
                }

                return null;
            }
        }

        #endregion public properties

        #region ICloneable implementations

        /// <summary>
        /// <seealso cref="Brivelin.CyCore.BaseObject.Clone" />
        /// </summary>
        public override object Clone()
        {
            return new CeilingVisibility(this);
        }

        #endregion ICloneable implementations

        #region private methods

        private void PopulateClippingObjectLists()
        {
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseSupport));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseWall));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseChimney));

            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseRoof));
            objectsToBeTransparent.Add(typeof(BaseRoofShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseDormer));
            objectsToBeTransparent.Add(typeof(BaseDormerShape));
        }

        private void PopulateQuantitiesClippingObjectLists()
        {
            // Ceilings are hidden by their own entry, together with floors and mesh objects.
            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseFloor));
            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseCeiling));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
