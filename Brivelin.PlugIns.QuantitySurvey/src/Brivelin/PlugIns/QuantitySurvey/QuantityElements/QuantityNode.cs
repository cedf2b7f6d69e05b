/*
 * Base for the quantity-survey nodes. Each instance stands for one element type and its parent
 * type, reads measured values from a model object, and turns them into display rows and detail
 * records. GetQuantities reads length, area and volume from whichever provider interfaces the
 * object implements; subclasses override it to read their own values and append rows through
 * AppendElementInfo. CreateElementInfo and AppendAreaAndVolumeInfo format the stored numbers
 * through CreateUnitFromValue into OutDataList, which is created once in the constructor and only
 * appended to here. The static FindBy helpers look nodes up in a collection by element type or by
 * node class.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements
{
    public abstract class QuantityNode
    {
        /// <summary>
        /// Static, so it is shared by every node: GetQuantities and CeilingQuantityNode overwrite
        /// it, and it holds whatever the last writer stored.
        /// </summary>
        protected internal static string volumeFormula;
        private readonly System.Type _parentType;
        private readonly System.Type _quantityType;
        private readonly List<ElementInfo> _outDataList;

        public List<BaseInformation.AnyBaseInformation> detailsInformationList;
        protected string name;
        /// <summary>
        /// Passed as the unit-token flag to every CreateUnitFromValue call; starts false.
        /// </summary>
        public bool AddUnit;
        protected double length;
        protected double height;
        protected double width;
        protected double area;
        protected double volume;
        protected string lengthFormula;
        protected string areaFormula;
        protected string baseName;
        protected List<string> showElementInfoList;

        /// <summary>
        /// The registered name of the element type is resolved once here and kept in baseName.
        /// </summary>
        protected QuantityNode(System.Type quantityElementType, System.Type parentType)
        {
            _outDataList = new List<ElementInfo>();
            showElementInfoList = new List<string>();
            _quantityType = quantityElementType;
            _parentType = parentType;
            AddUnit = false;
            baseName = CyCore.Application.GetRegisteredBaseObjectName(quantityElementType);
        }

        public Type ParentType => _parentType;

        public virtual string AreaExpression => ResourceHelper.GetString("strArea");

        public virtual string LengthExpression => ResourceHelper.GetString("strLength");

        public virtual string DepthExpression => ResourceHelper.GetString("strDepth");

        public virtual void CreateElementInfo(List<BaseInformation.AnyBaseInformation> detInfoList)
        {
            var ei = new ElementInfo(name);
            OutDataList.Add(ei);
        }

        public virtual void AppendElementInfo(string text, string content, UnitType uTyp)
        {
            var ei = new ElementInfo(text, content, uTyp);
            OutDataList.Add(ei);
        }

        public virtual void AppendElementInfo(string text, string content)
        {
            var ei = new ElementInfo(text, content);
            OutDataList.Add(ei);
        }

        /// <summary>
        /// Each interface is tested on its own, so an object implementing several fills several
        /// fields; a field whose interface is absent keeps its previous value.
        /// </summary>
        public virtual void GetQuantities(CyCore.IBaseObject element)
        {
            if (element is CyCore.Quantities.ILengthProvider prov1)
            {
                length = prov1.GetLength();
                var res = prov1.GetLengthResult();
                // With no result the formula keeps its previous value.
                if (res != null) 
                { 
                    lengthFormula = res.Formula; 
                }
            }
            if (element is CyCore.Quantities.IAreaProvider prov2)
            {
                area = prov2.GetArea();
                var res = prov2.GetAreaResult();
                if (res != null) 
                { 
                    areaFormula = res.Formula;
                    // For walls the area comes from the result rather than GetArea; a result with
                    // zero or negative area makes the wall rebuild and the result be read again.
                    if (element is CyAEC.Elements.BaseWall wall)
                    {
                        if (res.Area <= 0)
                        {
                            wall.Rebuild(false, false);
                            res = prov2.GetAreaResult();
                        }
                        area = res.Area;
                    }
                }
            }
            if (element is CyCore.Quantities.IVolumeProvider prov3)
            {
                volume = prov3.GetVolume();
                var res = prov3.GetVolumeResult();
                if (res != null) 
                { 
                    volumeFormula = res.Formula; 
                }
            }
        }

        public List<ElementInfo> OutDataList => _outDataList;

        /// <summary>
        /// Mode 1 shows only area, mode 2 only volume, any other value both, and each only when
        /// positive; mode 1 with area 12 and volume 3 adds just the area row.
        /// </summary>
        internal void AppendAreaAndVolumeInfo(int mode)
        {
            ElementInfo ei;
            if (area > 0 && mode != 2)
            {
                ei = new ElementInfo(AreaExpression, CreateUnitFromValue(area, UnitType.Area, AddUnit));
                OutDataList.Add(ei);
            }
            if (volume > 0 && mode != 1)
            {
                ei = new ElementInfo(ResourceHelper.GetString("strVolume"),
                    CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
                OutDataList.Add(ei);
            }
        }

        /// <summary>
        /// Returns the area expression -> for example "Horizontal area = 12.12x9.79" 
        /// </summary>
        public string AreaFormula => areaFormula;

        /// <summary>
        /// Returns the node name, or the registered name of the quantity type if no name is set.
        /// </summary>
        /// <param name="element"></param>
        public virtual string GetName(CyCore.IBaseObject element)
        {
            // A null or empty name falls back to the registered name of the element type.
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            else
            {
                return CyCore.Application.GetRegisteredBaseObjectName(_quantityType);
            }
        }

        public System.Type Type => _quantityType;

        public string BaseName => baseName;

        public List<BaseInformation.AnyBaseInformation> DetailsInformationList => detailsInformationList;

        /// <summary>
        /// Finds item inside node collection
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="itemType"></param>
        /// <returns></returns>
        internal static IQuantityNode FindByElementType(List<IQuantityNode> collection, Type itemType)
        {
            // Matches on the element type stored in the node; List.Find returns the first match or
            // null, and items that are not QuantityNode are skipped.
            return collection.Find(item => item is QuantityNode node && itemType == node._quantityType);
        }

        /// <summary>
        /// Finds sub item inside node collection
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="quantityType"></param>
        /// <returns></returns>
        internal static IQuantityNode FindByNodeType(List<IQuantityNode> collection, Type quantityType)
        {
            // Matches the node's exact runtime class, so subclasses of quantityType do not match.
            return collection.Find(item => item is QuantityNode && quantityType == item.GetType());
        }

        /// <summary>
        /// Formats a clone of the configured unit entry, indexed by the integer value of unitType,
        /// rather than the shared entry itself.
        /// </summary>
        protected string CreateUnitFromValue(double value, UnitType unitType, bool addUnitToken)
        {
            try
            {
                var yUnit = (CyUtil.Unit)GlobalConfig.Units[(int)unitType].Clone();
                return yUnit.FormatValue(value, addUnitToken);
            }
            catch (Exception)
            {
                // Any exception while looking up or formatting falls back to two decimals with no
                // unit token, so 3.14159 gives "3.14" with the current culture's decimal
                // separator.
                return value.ToString("0.00");
            }
        }
    }
}
