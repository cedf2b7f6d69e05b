/*
 * Measures a chimney's width, depth, height, cross-section and lateral surface. GetQuantities runs
 * the generic provider reads, then sets the dimensions from the chimney and appends six display
 * rows. CreateElementInfo writes one detail record of eight entries. The overridden expressions
 * relabel the length row as width and the area row as lateral area.
 */
using System.Collections.Generic;
using Brivelin.CyCore.Quantities;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;
using BaseInformation = Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace Foundation
{
    internal class ChimneyQuantityNode : QuantityElement, IQuantityNode
    {
        /// <summary>
        /// Kept in a field because the detail record needs it after GetQuantities returns.
        /// </summary>
        private double _crossSectionArea;

        public ChimneyQuantityNode() : base(typeof(CyAEC.Elements.BaseChimney), typeof(CyAEC.Model.BStory))
        {
            name = CyAEC.ResourceHelper.GetString("strChimney");
        }

        public override string AreaExpression => ResourceHelper.GetString("strLateralArea");

        public override string LengthExpression => ResourceHelper.GetString("strWidth");

        public override string DepthExpression => ResourceHelper.GetString("strDepth");

        public override void GetQuantities(CyCore.IBaseObject element)
        {
            if (!(element is CyAEC.Elements.BaseChimney chimney)) { return; }
            base.GetQuantities(element);
            // Stored in width; length keeps whatever the provider read set.
            width = chimney.Width;
            depth = chimney.Depth;
            height = chimney.Height;
            var cArea = chimney.GetAreaResult(CyAEC.Elements.BaseChimney.AreaType.CrossSection);
            _crossSectionArea = cArea.Area;
            // The lateral result is only displayed; the area field keeps the value from the
            // provider read and is what the record reports.
            cArea = chimney.GetAreaResult(CyAEC.Elements.BaseChimney.AreaType.LateralSurface);

            AppendElementInfo(ResourceHelper.GetString("strIdentifier"), chimney.ItemDescription);
            AppendElementInfo(ResourceHelper.GetString("strWidth"), CreateUnitFromValue(width, UnitType.Length, AddUnit));
            AppendElementInfo(ResourceHelper.GetString("strDepth"), CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            AppendElementInfo(ResourceHelper.GetString("strHeight"), CreateUnitFromValue(height, UnitType.Length, AddUnit));
            AppendElementInfo(ResourceHelper.GetString("strCrossSectArea"), CreateUnitFromValue(_crossSectionArea, UnitType.Area, AddUnit));
            AppendElementInfo(ResourceHelper.GetString("strLateralArea"), CreateUnitFromValue(cArea.Area, UnitType.Area, AddUnit));
        }

        /// <summary>
        /// Does not call the base; eight entries: type name, name, width, depth, height,
        /// cross-section, area, volume.
        /// </summary>
        public override void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfList)
        {
            var bi = new BaseInformation.AnyBaseInformation();
            bi.FeatureList.Add(Type.Name);
            bi.FeatureList.Add(name);
            bi.FeatureList.Add(CreateUnitFromValue(width, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(_crossSectionArea, UnitType.Area, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
            detInfList.Add(bi);
        }
    }
}
