/*
 * Describes how chimneys are measured and shown: as one area kind drawn in sections and 3D views,
 * or as a volume. Each constructor passes the chimney type, an index and a quantity kind to
 * QuantitiesVisibility and sets a display name looked up from resources. It then fills the lists
 * of types drawn transparent or hidden, so every path to an instance, including Clone and
 * deserialization, ends with the same lists. The area type is the only state of its own; it is
 * serialized under AreaType and handed on through Params.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring chimneys: outside or inside area, or volume.
    /// </summary>
    [Serializable]
    public class ChimneyVisibility : QuantitiesVisibility
    {
        /// <summary>
        /// Only the area constructor sets this field. The volume constructor leaves it at the enum
        /// default, and the copy and serialization paths still carry that default along.
        /// </summary>
        private AEC.Elements.BaseChimney.AreaType areaType;

        #region construction

        /// <summary>
        /// The area type doubles as the index passed to the base. Its enum name is appended to
        /// strChimneyArea to form the resource key of the display name.
        /// </summary>
        public ChimneyVisibility(AEC.Elements.BaseChimney.AreaType areaType)
            : base(typeof(AEC.Elements.BaseChimney), (int)areaType, (int)QuantitiesVisibility.LevelSubType.None, QuantitiesType.Area)
        {
            this.areaType = areaType;
            subTypeName = ResourceHelper.GetString("strChimneyArea" + areaType.ToString());
            drawingFlags = DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Index -1 marks the volume measurement. Unlike the area constructor, this one does not
        /// assign drawingFlags.
        /// </summary>
        public ChimneyVisibility()
            : base(typeof(AEC.Elements.BaseChimney), -1, (int)QuantitiesVisibility.LevelSubType.None, QuantitiesType.Volume)
        {
            subTypeName = ResourceHelper.GetString("strVolume");
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Copies the area type and refills the clipping lists. Clone depends on this constructor.
        /// </summary>
        public ChimneyVisibility(ChimneyVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }
            areaType = source.areaType;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Reads AreaType back under the same key that GetObjectData writes. Both places must keep
        /// that key in step.
        /// </summary>
        protected ChimneyVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            areaType = (AEC.Elements.BaseChimney.AreaType)info.GetValue("AreaType", typeof(AEC.Elements.BaseChimney.AreaType));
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
            return new ChimneyVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AreaType", areaType);
        }

        #region private methods

        /// <summary>
        /// Adds to the base lists and runs once in every constructor. Chimneys and mesh objects go
        /// to the hidden list, and the rest of the structure, including roof and dormer shapes,
        /// goes to the transparent list.
        /// </summary>
        private void PopulateClippingObjectLists()
        {
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseSupport));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseWall));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseCeiling));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFloor));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseRoof));
            objectsToBeTransparent.Add(typeof(BaseRoofShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseDormer));
            objectsToBeTransparent.Add(typeof(BaseDormerShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFoundation));

            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseChimney));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
