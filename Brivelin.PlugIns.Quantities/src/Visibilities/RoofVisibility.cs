/*
 * Describes how roofs are measured and shown: as one roof area kind, or as the length of one kind
 * of roof edge, both drawn in top and 3D views. Each constructor turns its enum into an index and
 * a quantity kind for QuantitiesVisibility and sets a display name from resources. It then fills
 * the lists of types drawn transparent or hidden. Both enum fields are copied, serialized under
 * AreaType and LengthType, and one of them is handed on through Params.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring roofs: the roof area, or the length of one kind of roof edge.
    /// </summary>
    [Serializable]
    public class RoofVisibility : QuantitiesVisibility
    {
        /// <summary>
        /// Set only by the area constructor. The length constructor leaves it at the enum default,
        /// but it is still copied and serialized.
        /// </summary>
        private AEC.Elements.Roof.RoofAreaType areaType;
        /// <summary>
        /// Set only by the length constructor. The area constructor leaves it at the enum default.
        /// </summary>
        private AEC.Elements.Roof.RoofLengthType lengthType;

        #region construction

        /// <summary>
        /// The area type is used directly as the index, and every area kind shares the single
        /// resource string strRoofArea.
        /// </summary>
        public RoofVisibility(AEC.Elements.Roof.RoofAreaType areaType)
            : base(typeof(AEC.Elements.BaseRoof), (int)areaType, (int)QuantitiesVisibility.LevelSubType.None, QuantitiesType.Area)
        {
            this.areaType = areaType;
            subTypeName = ResourceHelper.GetString("strRoofArea");
            drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Length indexes are 100 plus the edge type; for example, edge value 3 gives 103 and area
        /// value 3 gives 3. The two ranges stay apart only while area type values are below 100.
        /// The edge enum name is appended to strRoofLength to form the resource key.
        /// </summary>
        public RoofVisibility(AEC.Elements.Roof.RoofLengthType lengthType)
            : base(typeof(AEC.Elements.BaseRoof), 100 + (int)lengthType, (int)QuantitiesVisibility.LevelSubType.None, QuantitiesType.Length)
        {
            this.lengthType = lengthType;
            subTypeName = ResourceHelper.GetString("strRoofLength" + lengthType.ToString());
            drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Copies both enum fields, whichever one is meaningful, and refills the clipping lists.
        /// </summary>
        public RoofVisibility(RoofVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }
            areaType = source.areaType;
            lengthType = source.lengthType;
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// Both keys must match those written in GetObjectData.
        /// </summary>
        protected RoofVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            areaType = (AEC.Elements.Roof.RoofAreaType)info.GetValue("AreaType", typeof(AEC.Elements.Roof.RoofAreaType));
            lengthType = (AEC.Elements.Roof.RoofLengthType)info.GetValue("LengthType", typeof(AEC.Elements.Roof.RoofLengthType));
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        /// <summary>
        /// Any quantity type other than Area, not only Length, passes lengthType on.
        /// </summary>
        public override object[] Params
        {
            get
            {
                // Areas pass their area type on, lengths their edge type.
                return QuantitiesType == QuantitiesType.Area ? new object[1] { areaType } : new object[1] { lengthType };
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new RoofVisibility(this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("AreaType", areaType);
            info.AddValue("LengthType", lengthType);
        }

        #region private methods

        /// <summary>
        /// Only roofs and mesh objects are hidden. Roof shapes appear in neither list, while
        /// dormers and dormer shapes are transparent.
        /// </summary>
        private void PopulateClippingObjectLists()
        {
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseSupport));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseWall));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseChimney));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseCeiling));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFloor));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseDormer));
            objectsToBeTransparent.Add(typeof(BaseDormerShape));
            objectsToBeTransparent.Add(typeof(AEC.Elements.BaseFoundation));

            objectsToBeInvisible.Add(typeof(AEC.Elements.BaseRoof));
            objectsToBeInvisible.Add(typeof(Brivelin.CyCore.Graphics3D.BMeshObject));
        }

        #endregion private methods
    }
}
