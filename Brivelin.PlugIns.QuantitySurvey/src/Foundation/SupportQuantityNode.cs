/*
 * Works out and formats survey quantities for one support element: its width, depth, height,
 * outline length, lateral area, volume and cross-section area. GetQuantities fills the inherited
 * measure fields and the support description and appends the display lines. CreateElementInfo then
 * turns those values into one export row, so it depends on GetQuantities having run first. The
 * volume comes from the element's volume provider for typical supports and from a box product for
 * all other types.
 */
using System.Collections.Generic;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using QuantitySurvey = Brivelin.PlugIns.QuantitySurvey;

namespace Foundation
{
    internal class SupportQuantityNode : QuantityElement, IQuantityNode
    {
        #region members

        /// <summary>
        /// Set from the element's item description in GetQuantities and exported as the third row
        /// entry.
        /// </summary>
        private string supportDescription;
        private double crossSectionArea;

        #endregion
        #region constructors

        public SupportQuantityNode() : base(typeof(BaseSupport), typeof(BStory))
        {
            name = Brivelin.CyAEC.ResourceHelper.GetString("strSupportSingular");
        }

        #endregion
        #region overrides

        public override string AreaExpression
        {
            get { return QuantitySurvey.ResourceHelper.GetString("strLateralArea"); }
        }

        public override string LengthExpression
        {
            get { return QuantitySurvey.ResourceHelper.GetString("strOutline"); }
        }

        #endregion

        public override void GetQuantities(IBaseObject element)
        {
            var support = element as BaseSupport;
            if (null == support) return;

            base.GetQuantities(element);

            supportDescription = support.ItemDescription;
            width = support.Width;
            depth = support.Depth;
            height = support.Height;
            // GetLength feeds the value shown with the outline label.
            length = support.GetLength();

            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strIdentifier"), name);
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strSupportType"), supportDescription);
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strWidth"), CreateUnitFromValue(width, UnitType.Length, AddUnit));
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strDepth"), CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strHeight"), CreateUnitFromValue(height, UnitType.Length, AddUnit));

            // If no lateral-area result comes back, the area stays 0.
            AreaResult fa = support.GetAreaResult(BaseSupport.SupportAreaType.LateralArea);
            area = 0;
            if (null != fa)
            {
                area = fa.Area;
            }

            // Typical supports take their volume, and its formula, from the element's volume
            // provider. If the element does not provide one, volume keeps the value it had after
            // the base call.
            if (Brivelin.CyAEC.Elements.Support.SupportType.Typical == support.SupportProps.SupportType)
            {
                var volumetic = element as IVolumeProvider;
                if (null != volumetic)
                {
                    volume = volumetic.GetVolume();
                    VolumeResult fb = volumetic.GetVolumeResult();

                    if (null != fb)
                    {
                        QuantityNode.volumeFormula = fb.Formula;
                    }
                }
            }
            else
            {
                // Other types are treated as a box, for example 0.4*0.4*3 = 0.48.
                volume = width * depth * height;
            }
            // The cross-section area is the volume spread over the height, for example 0.48/3 =
            // 0.16.
            crossSectionArea = volume / height;
            // Unlike the other lines, this one passes the raw number text together with an area
            // unit type instead of a CreateUnitFromValue string.
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strCrossSectArea"), crossSectionArea.ToString(), UnitType.Area);

            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strVolume"), CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strOutline"), CreateUnitFromValue(length, UnitType.Length, AddUnit));
            AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strLateralArea"), CreateUnitFromValue(area, UnitType.Area, AddUnit));
        }

        public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
        {
            var freeProp = new AnyBaseInformation();
            // The row holds eight entries in a fixed order and has no layer entries.
            freeProp.FeatureList.Add(Type.Name);
            freeProp.FeatureList.Add(name);
            freeProp.FeatureList.Add(supportDescription);
            freeProp.FeatureList.Add(CreateUnitFromValue(width, UnitType.Length, AddUnit));
            freeProp.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            freeProp.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
            freeProp.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
            freeProp.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
            detInfList.Add(freeProp);
        }
    }
}
