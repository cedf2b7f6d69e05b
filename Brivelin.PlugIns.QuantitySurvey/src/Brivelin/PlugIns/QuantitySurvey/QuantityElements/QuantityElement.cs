/*
 * Adds a depth dimension to quantity nodes and reports length, height and depth both as display
 * rows and as one detail record. CreateElementInfo appends the three dimension rows to
 * OutDataList, lets the base class append the name row, then adds one feature record to the
 * caller's list. It formats the fields that GetQuantities filled, so it gives meaningful numbers
 * only after GetQuantities has run.
 */
using System.Collections.Generic;
using System;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements
{
    public abstract class QuantityElement : QuantityNode
    {
        /// <summary>
        /// Filled only by subclasses; the base GetQuantities never assigns it, so it stays 0 unless
        /// a subclass sets it.
        /// </summary>
        protected double depth;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="quantityElementType"></param>
        /// <param name="parentType"></param>
        protected QuantityElement(Type quantityElementType, Type parentType) :
            base(quantityElementType, parentType)
        {
        }

        public override void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfList)
        {
            var ei = new ElementInfo(LengthExpression, CreateUnitFromValue(length, UnitType.Length, AddUnit));
            OutDataList.Add(ei); 
            ei = new ElementInfo(ResourceHelper.GetString("strHeight"), CreateUnitFromValue(height, Brivelin.CyUtil.UnitType.Length, AddUnit));
            OutDataList.Add(ei); 

            ei = new ElementInfo(DepthExpression, CreateUnitFromValue(depth, Brivelin.CyUtil.UnitType.Length, AddUnit));
            OutDataList.Add(ei);
            
            // The base adds a row holding only the name, so the name row follows the three
            // dimension rows.
            base.CreateElementInfo(detInfList);

            // Seven entries in fixed order: type name, name, length, height, depth, area, volume.
            var bi = new BaseInformation.AnyBaseInformation();
            bi.FeatureList.Add(Type.Name);
            bi.FeatureList.Add(name);
            bi.FeatureList.Add(CreateUnitFromValue(length, Brivelin.CyUtil.UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(height, Brivelin.CyUtil.UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(depth, Brivelin.CyUtil.UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(area, Brivelin.CyUtil.UnitType.Area, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(volume, Brivelin.CyUtil.UnitType.Volume, AddUnit));
            detInfList.Add(bi);
        }

        public double Height => height;

        public double Length => length;

        public double Depth => depth;
    }
}
