/*
 * Describes how stories are measured and shown: index 0 is an area, and any other index a volume.
 * The constructor passes the index and the quantity type derived from it, together with the Rooms
 * level subtype, to QuantitiesVisibility. It then sets the display name and, for the area, drawing
 * flags. Every constructor ends by filling the lists of types drawn transparent or hidden, and
 * there is no state of its own to copy or serialize.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyUtil;
using AEC = Brivelin.CyAEC;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.Quantities.Visibilities
{
    /// <summary>
    /// Visibility settings for measuring stories: index 0 is the gross area, 1 the gross volume.
    /// </summary>
    [Serializable]
    public class StoryVisibility : QuantitiesVisibility
    {
        #region construction

        /// <summary>
        /// Only 0 selects Area. Any other index, such as 1 or 5, becomes Volume, is named
        /// strStoryVolume and gets no drawing flags, but the index itself is passed on unchanged.
        /// </summary>
        public StoryVisibility(int index)
            : base(typeof(AEC.Model.BStory), index, (int)QuantitiesVisibility.LevelSubType.Rooms, index == 0 ? QuantitiesType.Area : QuantitiesType.Volume)
        {
            if (index == 0)
            {
                subTypeName = ResourceHelper.GetString("strStoryArea");
                drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
            }
            else
            {
                subTypeName = ResourceHelper.GetString("strStoryVolume");
            }
            PopulateClippingObjectLists();
        }

        /// <summary>
        /// There are no fields of its own to copy; only the clipping lists are filled again.
        /// </summary>
        public StoryVisibility(StoryVisibility source)
            : base(source)
        {
            if (source == null) { throw new BaseArgumentNullException("source"); }

            PopulateClippingObjectLists();
        }

        protected StoryVisibility(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            PopulateClippingObjectLists();
        }

        #endregion construction

        #region public properties

        /// <summary>
        /// Always a new empty array, never null, unlike the other quantity types that return null
        /// for volume.
        /// </summary>
        public override object[] Params
        {
            get
            {
                // A story's gross area and gross volume take no parameters.
                return new object[0];
            }
        }

        #endregion public properties

        public override object Clone()
        {
            return new StoryVisibility(this);
        }

        #region private methods

        /// <summary>
        /// Only mesh objects are hidden. All structural element types are drawn transparent.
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
