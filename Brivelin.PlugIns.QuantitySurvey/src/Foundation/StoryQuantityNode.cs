/*
 * Computes a story's height, area and volume, labels the story with its building name, and appends
 * four info rows for them. CreateElementInfo then turns the stored values into one five-entry row,
 * so GetQuantities has to run first. The Walls and Supports lists are created empty here and are
 * handed out as the same instances through their getters; this class adds nothing to them.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;

namespace Foundation
{
    class StoryQuantityNode : QuantityNode, IQuantityNode
    {
        #region private members
        /// <summary>
        /// Readonly, so the getters always return this same list and changes made by callers stay
        /// with the node.
        /// </summary>
        private readonly List<WallQuantityElement> walls;		// a list contains wall(s)
        private readonly List<SupportQuantityNode> suppors;	// a list contains support(s)
        #endregion

        #region Constructor
        public StoryQuantityNode()
            : base(typeof(BStory), typeof(BBuilding))
        {
            this.walls = new List<WallQuantityElement>();
            this.suppors = new List<SupportQuantityNode>();
        }

        #endregion

        #region public property
        public List<WallQuantityElement> Walls
        {
            get { return this.walls; }
        }

        public List<SupportQuantityNode> Supports
        {
            get { return this.suppors; }
        }
        #endregion

        #region public method
        /// <summary>
        /// Elements that are not a BStory return without any change; the base call runs first, and
        /// the fields it may set are then overwritten here.
        /// </summary>
        public override void GetQuantities(Brivelin.CyCore.IBaseObject element)
        {
            var baseStory = element as BStory;
            if (baseStory == null)
                return;

            base.GetQuantities(element);

            this.name = baseStory.Props.ObjectName;
            // Example: story "Level 1" in building "House" is named "Level 1 (House)".
            this.name = this.name + " (" + baseStory.Building.Props.ObjectName + ")";
            var aResult = baseStory.GetAreaResult();
            this.height = baseStory.Height;
            this.area = aResult.Area;
            this.volume = baseStory.GetVolume();


            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier"), this.name);
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strStoryHeight"), CreateUnitFromValue(this.height, UnitType.LengthUnit, AddUnit));
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea"), CreateUnitFromValue(this.area, UnitType.AreaUnit, AddUnit));
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume"), CreateUnitFromValue(this.volume, UnitType.VolumeUnit, AddUnit));
        }

        /// <summary>
        /// The row has five entries in order: type name, name, height, area, volume.
        /// </summary>
        public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
        {
            AnyBaseInformation info = new AnyBaseInformation();
            info.FeatureList.Add(this.Type.Name);
            info.FeatureList.Add(this.name);
            info.FeatureList.Add(CreateUnitFromValue(this.height, UnitType.LengthUnit, AddUnit));
            info.FeatureList.Add(CreateUnitFromValue(this.area, UnitType.AreaUnit, AddUnit));
            info.FeatureList.Add(CreateUnitFromValue(this.volume, UnitType.VolumeUnit, AddUnit));

            detInfList.Add(info);
        }
        #endregion
    }
}
