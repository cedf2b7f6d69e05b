/*
 * Collects door quantities in two steps keyed on the object's kind. A door gives the identifier,
 * width (stored as length), height, depth, area and volume. An opening gives display rows from its
 * clear dimensions, labelled with the identifier stored earlier, so the door must be passed before
 * its opening for the rows to carry its identifier. CreateElementInfo reports the stored door
 * values, not the opening's.
 */
using Brivelin.CyUtil;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using CyAEC = Brivelin.CyAEC;
using CyCore = Brivelin.CyCore;
using BaseInformation = Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace Foundation
{
    internal class DoorQuantityNode : QuantityElement, IQuantityNode
    {
        private string _doorId = string.Empty;

        /// <summary>
        /// The caller chooses the element type; the parent type is always a story.
        /// </summary>
        public DoorQuantityNode(System.Type type) : base(type, typeof(CyAEC.Model.BStory))
        {
            name = CyAEC.ResourceHelper.GetString("strDoorSingular");
        }

        public override string LengthExpression => Brivelin.PlugIns.QuantitySurvey.Resources.Strings.strWidth;

        public override void GetQuantities(CyCore.IBaseObject element)
        {
            // The base provider read is not called; all values come from the door itself.
            if (element is BaseDoor door)
            {
                _doorId = door.ItemDescription;
                length = door.Width;
                height = door.Height;
                depth = door.Depth;
                area = door.GetArea();
                volume = door.GetVolume();
            }
            // A separate test, not else, so an object that is both door and opening runs both
            // branches.
            if (element is BaseOpening hole)
            {
                // These locals shadow the fields, which stay unchanged; the rows use ToString with
                // a unit type instead of CreateUnitFromValue, so AddUnit does not apply.
                double width = hole.OpeningWidth;
                double height = hole.OpeningHeight;
                double depth = hole.Depth;
                // Width times height, for example 1.0 × 2.1 gives 2.1.
                double area = hole.OpeningHeight * hole.OpeningWidth;
                AppendElementInfo(ResourceHelper.GetString("strIdentifier"), _doorId);
                AppendElementInfo(ResourceHelper.GetString("strWidth"), width.ToString(), UnitType.Length);
                AppendElementInfo(ResourceHelper.GetString("strHeight"), height.ToString(), UnitType.Length);
                AppendElementInfo(ResourceHelper.GetString("strDepth"), depth.ToString(), UnitType.Length);
                AppendElementInfo(ResourceHelper.GetString("strArea"), area.ToString(), UnitType.Area);
            }
        }

        /// <summary>
        /// Uses the door identifier where other nodes put the name.
        /// </summary>
        public override void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfList)
        {
            var bi = new BaseInformation.AnyBaseInformation();
            bi.FeatureList.Add(Type.Name);
            bi.FeatureList.Add(_doorId);
            bi.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
            bi.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
            detInfList.Add(bi);
        }
    }
}
