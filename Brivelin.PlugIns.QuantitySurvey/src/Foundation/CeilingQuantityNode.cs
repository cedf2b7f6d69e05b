/*
 * Measures a ceiling slab and its layer build-up. GetQuantities takes thickness as height,
 * computes the net area as the contour area minus each opening's area without frame, and volume as
 * net area times thickness. When the layout has layers it appends summary rows and one row per
 * layer, collects per-layer features into layerInformation, and builds the shared volumeFormula.
 * CreateElementInfo appends those collected layer features to the ceiling's record, so it reflects
 * the last GetQuantities call.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyUtil;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;
using BaseInformation = Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;


namespace Foundation
{
    internal class CeilingQuantityNode : QuantityElement, IQuantityNode
    {
        /// <summary>
        /// Flat list holding five entries per layer; cleared at the start of every GetQuantities.
        /// </summary>
        internal BaseInformation.AnyBaseInformation layerInformation = new BaseInformation.AnyBaseInformation();
        /// <summary>
        /// These five fields are overwritten on each loop pass, so after GetQuantities they hold
        /// the last layer's values.
        /// </summary>
        private IAECMaterial material;
        private string layerName;
        private string tip;
        private double layerThickness;
        private double layerArea;

        public CeilingQuantityNode() : base(typeof(CyAEC.Elements.BaseCeiling), typeof(CyAEC.Model.BStory))
        {
            name = CyAEC.ResourceHelper.GetString("strCeilingSingular");
        }

        public override void GetQuantities(CyCore.IBaseObject element)
        {
            if (!(element is BaseCeiling ceiling)) { return; }

            // The area and volume read here are replaced by the net values computed below.
            base.GetQuantities(element);
            height = ceiling.Thickness;
            area = ceiling.Contour.Area;
            // Contour 20 m² with two openings of 1.5 m² each gives a net area of 17 m².
            foreach (BaseOpening hole in ceiling.Openings)
            {
                area -= hole.GetArea(BaseOpening.OpeningContourType.WithoutFrame);
            }
            volume = area * ceiling.Thickness;

            // Clearing keeps repeated calls from piling up layers of earlier runs.
            layerInformation.FeatureList.Clear();
            int layerCount = ceiling.Layout.Layers.Count;
            // With no layers no rows are appended and volumeFormula is left unchanged, though area
            // and volume are still computed.
            if (layerCount > 0)
            {
                // Only a multi-layer sum is wrapped in parentheses.
                string formula = layerCount > 1 ? "(" : "";
                AppendElementInfo(ResourceHelper.GetString("strIdentifier"), ceiling.ItemDescription);
                AppendElementInfo(ResourceHelper.GetString("strArea"), CreateUnitFromValue(area, UnitType.Area, AddUnit));
                AppendElementInfo(ResourceHelper.GetString("strThickness"), CreateUnitFromValue(height, UnitType.Length, AddUnit));
                AppendElementInfo(ResourceHelper.GetString("strVolume"), CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
                // Header row with empty content; the per-layer rows below have empty labels.
                AppendElementInfo(ResourceHelper.GetString("strMaterial"), "");

                for (int i = 0; i < layerCount; i++)
                {

                    layerName = ceiling.Layout.Layers[i].Name;
                    material = ceiling.Layout.Layers[i].Material;
                    layerThickness = ceiling.Layout.Layers[i].Width;
                    // Net area times layer thickness, so despite its name this is a volume and is
                    // formatted as one.
                    layerArea = area * layerThickness;
                    tip = layerName + " / " + material.Name + " (";
                    tip += ResourceHelper.GetString("strThickness") + " = ";
                    tip += CreateUnitFromValue(layerThickness, UnitType.Length, AddUnit) + " / ";
                    tip += ResourceHelper.GetString("strVolume") + " = ";
                    tip += CreateUnitFromValue(layerArea, UnitType.Volume, AddUnit) + ")";
                    AppendElementInfo("", tip);
                    formula += CreateUnitFromValue(layerThickness, UnitType.Length, AddUnit);
                    // Thicknesses 0.02, 0.18 and 0.01 build "(0.02 + 0.18 + 0.01) x "; a single
                    // layer of 0.20 builds "0.20 x ".
                    formula += layerCount == 1 ? " x " : i < layerCount - 1 ? " + " : ") x ";

                    var bi = new BaseInformation.AnyBaseInformation();
                    bi.FeatureList.Add("ceilLayer");
                    bi.FeatureList.Add(layerName);
                    bi.FeatureList.Add(material.Name);
                    bi.FeatureList.Add(CreateUnitFromValue(layerThickness, UnitType.Length, AddUnit));
                    bi.FeatureList.Add(CreateUnitFromValue(layerArea, UnitType.Volume, AddUnit));
                    // Each layer adds the "ceilLayer" marker, name, material, thickness and
                    // volume.
                    layerInformation.FeatureList.AddRange(bi.FeatureList);
                }
                // The area formula is appended in parentheses; a null areaFormula concatenates as
                // empty.
                volumeFormula = formula + "(" + areaFormula + ")";
            }
        }

        /// <summary>
        /// Does not call the base, so no rows go to OutDataList; area comes before thickness here,
        /// followed by the layer entries.
        /// </summary>
        public override void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfList)
        {
            var bi = new BaseInformation.AnyBaseInformation();
            bi.FeatureList.Add(Type.Name);
            bi.FeatureList.Add(name);
            bi.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
            bi.FeatureList.AddRange(layerInformation.FeatureList);
            detInfList.Add(bi);
        }
    }
}
