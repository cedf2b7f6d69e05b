/*
 * Measures a roof's area and the total lengths of its edge categories: border, water, ridge,
 * valley and hip. GetQuantities reads the area result, appends identifier and area rows, then
 * calls CalculateRoofLength once per category, which sums that category's polygon lengths and
 * appends a row. CreateElementInfo writes one record with area and the five lengths, leaving a
 * length blank when it is not positive. The base provider read is not invoked, so length and
 * volume are not filled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;
using CyUtil = Brivelin.CyUtil;
using BaseInformation = Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;


namespace Foundation
{
    internal class RoofQuantityNode : QuantityNode, IQuantityNode
    {
        private double _lengthBorder;
        private double _lengthWater;
        private double _lengthRidge;
        private double _lengthValley;
        private double _lengthHip;        
        /// <summary>
        /// The default constructor fixes a specific roof shape type; the other lets the caller
        /// choose.
        /// </summary>
        public RoofQuantityNode() : base(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape), typeof(CyAEC.Model.BStory))
        {
            name = CyAEC.ResourceHelper.GetString("strRoofSingular");
        }

        public RoofQuantityNode(Type type) : base(type, typeof(CyAEC.Model.BStory))
        {
            name = CyAEC.ResourceHelper.GetString("strRoofSingular");   
        }

        public override void GetQuantities(CyCore.IBaseObject element)
        {
            // Non-roofs are ignored and the base provider read is skipped.
            if (!(element is CyAEC.Elements.BaseRoof roof)) { return; }
            var roofArea = roof.GetAreaResult();
            area = roofArea.Area;
            // Shows the node name, not an element description.
            AppendElementInfo(ResourceHelper.GetString("strIdentifier"), name);
            AppendElementInfo(ResourceHelper.GetString("strRoofArea"), CreateUnitFromValue(area, CyUtil.UnitType.Area, AddUnit));
            // Call order sets the order of the length rows.
            _lengthBorder = CalculateRoofLength(roof, CyAEC.Elements.Roof.RoofLengthType.Border);
            _lengthWater = CalculateRoofLength(roof, CyAEC.Elements.Roof.RoofLengthType.Water);
            _lengthRidge = CalculateRoofLength(roof, CyAEC.Elements.Roof.RoofLengthType.Ridge);
            _lengthValley = CalculateRoofLength(roof, CyAEC.Elements.Roof.RoofLengthType.Valley);
            _lengthHip = CalculateRoofLength(roof, CyAEC.Elements.Roof.RoofLengthType.Hip);
        }
        
        public override void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfList)
        {
            var bi = new BaseInformation.AnyBaseInformation();
            bi.FeatureList.Add(Type.Name);
            bi.FeatureList.Add(name);
            bi.FeatureList.Add(CreateUnitFromValue(area, CyUtil.UnitType.Area, AddUnit));
            // Non-positive lengths become empty strings so every column keeps its position: border
            // 12.5 and no valley give "12.50" and "".
            bi.FeatureList.Add(_lengthBorder > 0 ? CreateUnitFromValue(_lengthBorder, CyUtil.UnitType.Length, AddUnit) : string.Empty);
            bi.FeatureList.Add(_lengthWater > 0 ? CreateUnitFromValue(_lengthWater, CyUtil.UnitType.Length, AddUnit) : string.Empty);
            bi.FeatureList.Add(_lengthRidge > 0 ? CreateUnitFromValue(_lengthRidge, CyUtil.UnitType.Length, AddUnit) : string.Empty);
            bi.FeatureList.Add(_lengthValley > 0 ? CreateUnitFromValue(_lengthValley, CyUtil.UnitType.Length, AddUnit) : string.Empty);
            bi.FeatureList.Add(_lengthHip > 0 ? CreateUnitFromValue(_lengthHip, CyUtil.UnitType.Length, AddUnit) : string.Empty);
            detInfList.Add(bi);
        }

        /// <summary>
        /// Returns 0 without a row when the roof is not a length provider or has no result;
        /// otherwise the row is added even for a zero sum.
        /// </summary>
        internal double CalculateRoofLength(CyAEC.Elements.BaseRoof roof, CyAEC.Elements.Roof.RoofLengthType type)
        {
            double length = 0;
            if (roof is CyCore.Quantities.ILengthProvider provider)
            {
                var lengthResult = provider.GetLengthResult((CyAEC.Elements.Roof.RoofLengthType)type);
                if (lengthResult == null) { return length; }
                // Adds up all polylines of the category: ridges of 4.2 and 3.8 give 8.0.
                length += (from Poly3 poly in lengthResult.Polygons
                         select poly.Length).Sum();

                // The resource key is "strRoof" plus the enum name, so Ridge looks up
                // "strRoofRidge".
                string lTyp = Enum.GetName(typeof(CyAEC.Elements.Roof.RoofLengthType), type);
                string resChrct = ResourceHelper.GetString("strRoof" + lTyp);
                AppendElementInfo(resChrct, CreateUnitFromValue(length, CyUtil.UnitType.Length, AddUnit));
            }
            return length;
        }
    }
}
