/*
 * Quantity node for a building inside an environment; it holds the story nodes and reports the
 * building's height, area and volume. GetQuantities ignores anything that is not a building, runs
 * the generic provider reads, then overwrites name, height, area and volume from the building and
 * appends four display rows. CreateElementInfo adds one detail record and, unlike the base, no
 * name row to OutDataList. GetQuantityElementList collects wall or support nodes across all
 * stories.
 */
using System;
using System.Collections.Generic;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;
using CyUtil = Brivelin.CyUtil;
using BaseInformation = Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;


namespace Foundation
{
    internal class BuildingQuantityNode : QuantityNode, IQuantityNode
    {
        /// <summary>
        /// Starts empty and is not filled here; callers add stories through Stories.
        /// </summary>
        private readonly List<StoryQuantityNode> storyList;

        public BuildingQuantityNode() : base(typeof(CyAEC.Model.BBuilding), typeof(CyAEC.Model.BEnvironment))
        {
            name = CyAEC.ResourceHelper.GetString("strBuildingSingular");
            storyList = new List<StoryQuantityNode>();
        }

        /// <summary>
        /// Name is assigned twice; the building's object name is the value that remains.
        /// </summary>
        public BuildingQuantityNode(CyAEC.Model.BBuilding building) : base(typeof(CyAEC.Model.BBuilding), typeof(CyAEC.Model.BEnvironment))
        {
            name = CyAEC.ResourceHelper.GetString("strBuildingSingular");
            storyList = new List<StoryQuantityNode>();
            name = building.Props.ObjectName;
        }

        
        /// <summary>
        /// Only walls and supports are recognised; any other type returns an empty list. Stories
        /// are walked in list order.
        /// </summary>
        public List<QuantityNode> GetQuantityElementList(Type type)
        {
            var nodes = new List<QuantityNode>();

            if (type == typeof(WallQuantityElement))
            {
                foreach (var plan in storyList)
                {
                    nodes.AddRange(plan.Walls);
                }
            }
            else if (type == typeof(SupportQuantityNode))
            {
                foreach (var plan in storyList)
                {
                    nodes.AddRange(plan.Supports);
                }
            }
            
            return nodes;
        }
        public List<StoryQuantityNode> Stories => storyList;
        public string Name => name;

        public override void GetQuantities(CyCore.IBaseObject element)
        {
            if (!(element is CyAEC.Model.BBuilding building)) { return; }

            // Runs first so its values are then overwritten below; only the formulas it reads stay
            // in effect.
            base.GetQuantities(element);

            name = building.Props.ObjectName;
            var cArea = building.GetAreaResult();
            height = building.GetHeight();
            area = cArea.Area;
            volume = building.GetVolume();

            AppendElementInfo(ResourceHelper.GetString("strIdentifier"), name);
            AppendElementInfo(ResourceHelper.GetString("strStoryHeight"), CreateUnitFromValue(height, CyUtil.UnitType.Length, AddUnit));
            AppendElementInfo(ResourceHelper.GetString("strArea"), CreateUnitFromValue(area, CyUtil.UnitType.Area, AddUnit));
            AppendElementInfo(ResourceHelper.GetString("strVolume"), CreateUnitFromValue(volume, CyUtil.UnitType.Volume, AddUnit));
        }
        /// <summary>
        /// Does not call the base, so no rows go to OutDataList; the record holds five entries:
        /// type name, name, height, area, volume.
        /// </summary>
        public override void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfList)
        {
            var bi = new BaseInformation.AnyBaseInformation();
            bi.FeatureList.Add(Type.Name);
            bi.FeatureList.Add(name);
            bi.FeatureList.Add(CreateUnitFromValue(height, CyUtil.UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(area, CyUtil.UnitType.Area, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(volume, CyUtil.UnitType.Volume, AddUnit));
            detInfList.Add(bi);
        }

    }
}
