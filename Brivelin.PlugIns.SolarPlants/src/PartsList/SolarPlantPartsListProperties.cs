/*
 * Holds ten unit prices for a solar plant parts list together with a PlantPartsList, and moves the
 * prices between the object, serialization streams, configuration defaults and dialog copies. The
 * main constructor sets fixed starting prices. ReadDefaults can overwrite them from a
 * configuration category, and WriteDefaults stores them back and persists. The copy constructor,
 * Clone and CopyValuesTo share CopyFieldsTo, while GetObjectData and the serialization constructor
 * use the same ten entry names. PartsListPropertiesPage reads the object as its dialog data and
 * binds its grid to PartsList.ItemList.
 */
namespace Brivelin.PlugIns.SolarPlants.PartsList {
    using Brivelin.CyCore;
    using Brivelin.CyCore.Export;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyUtil;
    using Brivelin.CyUtil.Attributes;
    using Brivelin.CyUtil.Configuration;
    using System;
    using System.Runtime.Serialization;

    [ClassVersion(1), Serializable]
    public class SolarPlantPartsListProperties : PartsListProperties, ICyDialogPageProvider, IPlantPartsList, ICyDialogDefaultsProvider {
        /// <summary>
        /// No member of this class range-checks the prices, so zero, negative or NaN values pass
        /// unchanged through copies, streams and configuration.
        /// </summary>
        private double modulePrice;
        private double anchorPrice;
        private double profileRmPrice;
        private double upperProfileRmPrice;
        private double midClampPrice;
        private double endClampPrice;
        private double crossClampPrice;
        private double standPrice;
        private double flatRoofProfileRmPrice;
        private double endStandPrice;
        /// <summary>
        /// Equal to the ClassVersion value on the class.
        /// </summary>
        private const int classVersion = 1;

        /// <summary>
        /// Assigns a new PlantPartsList to the base partsList field, which the PartsList property
        /// casts back to PlantPartsList. Starting prices are 160 for modules, 45 for both stands,
        /// 1.5 for mid and end clamps, 2 for cross clamps, and 6 for the anchor and the three
        /// profile prices.
        /// </summary>
        public SolarPlantPartsListProperties(Type type, int subId) : base(type, subId) {
            this.partsList = new PlantPartsList();
            this.anchorPrice = 6.0;
            this.profileRmPrice = 6.0;
            this.upperProfileRmPrice = 6.0;
            this.midClampPrice = 1.5;
            this.endClampPrice = 1.5;
            this.crossClampPrice = 2.0;
            this.modulePrice = 160.0;
            this.standPrice = 45.0;
            this.endStandPrice = 45.0;
            this.flatRoofProfileRmPrice = 6.0;
        }

        /// <summary>The parts list properties of the objects of the type (sub-type 0).</summary>
        public SolarPlantPartsListProperties(Type type) : this(type, 0) {
        }

        /// <summary>
        /// base(source) runs before this check, so with a null source the base constructor is
        /// entered first and this exception is raised only if that call returns.
        /// </summary>
        public SolarPlantPartsListProperties(SolarPlantPartsListProperties source) : base(source) {
            if (source == null) {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'SolarPlantPartsListProperties' object using a null reference.");
            }
            source.CopyFieldsTo(this);
        }

        /// <summary>
        /// GetDouble throws SerializationException when a name is absent. Unlike ForeColor in
        /// PlantPartsListItem, there is no fallback here, so a stream lacking any of the ten
        /// entries fails to load.
        /// </summary>
        protected SolarPlantPartsListProperties(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.anchorPrice = info.GetDouble("anchorPrice");
            this.profileRmPrice = info.GetDouble("profileRmPrice");
            this.upperProfileRmPrice = info.GetDouble("upperProfileRmPrice");
            this.midClampPrice = info.GetDouble("midClampPrice");
            this.endClampPrice = info.GetDouble("endClampPrice");
            this.crossClampPrice = info.GetDouble("crossClampPrice");
            this.modulePrice = info.GetDouble("modulePrice");
            this.standPrice = info.GetDouble("standPrice");
            this.flatRoofProfileRmPrice = info.GetDouble("flatRoofProfileRmPrice");
            this.endStandPrice = info.GetDouble("endStandPrice");
        }

        /// <summary>
        /// Copies only the ten prices; the parts list and the base data are left untouched. Copying
        /// onto itself does nothing, and a destination that is not a SolarPlantPartsListProperties
        /// throws instead of copying.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination) {
            if (destination == null) {
                throw new BaseArgumentNullException("destination");
            }
            if (destination != this) {
                SolarPlantPartsListProperties target = destination as SolarPlantPartsListProperties;
                if (target == null) {
                    throw new BaseArgumentException("Parameter 'destination' is not of type 'PartsListProperties'.");
                }
                this.CopyFieldsTo(target);
            }
        }

        /// <summary>
        /// Goes through the copy constructor, so the base part comes from base(source) and the
        /// prices from CopyFieldsTo.
        /// </summary>
        public override object Clone() {
            return new SolarPlantPartsListProperties(this);
        }

        /// <summary>
        /// The names must match the serialization constructor exactly. The order differs from the
        /// reads, which is harmless because SerializationInfo looks entries up by name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
            info.AddValue("midClampPrice", this.midClampPrice);
            info.AddValue("endClampPrice", this.endClampPrice);
            info.AddValue("profileRmPrice", this.profileRmPrice);
            info.AddValue("upperProfileRmPrice", this.upperProfileRmPrice);
            info.AddValue("crossClampPrice", this.crossClampPrice);
            info.AddValue("anchorPrice", this.anchorPrice);
            info.AddValue("modulePrice", this.modulePrice);
            info.AddValue("standPrice", this.standPrice);
            info.AddValue("endStandPrice", this.endStandPrice);
            info.AddValue("flatRoofProfileRmPrice", this.flatRoofProfileRmPrice);
        }

        /// <summary>
        /// Any new price field must be added here, in GetObjectData, in the serialization
        /// constructor, and in both defaults methods. Otherwise it is lost on copy, save or default
        /// handling.
        /// </summary>
        private void CopyFieldsTo(SolarPlantPartsListProperties target) {
            target.midClampPrice = this.midClampPrice;
            target.endClampPrice = this.endClampPrice;
            target.profileRmPrice = this.profileRmPrice;
            target.upperProfileRmPrice = this.upperProfileRmPrice;
            target.crossClampPrice = this.crossClampPrice;
            target.anchorPrice = this.anchorPrice;
            target.modulePrice = this.modulePrice;
            target.standPrice = this.standPrice;
            target.endStandPrice = this.endStandPrice;
            target.flatRoofProfileRmPrice = this.flatRoofProfileRmPrice;
        }

        /// <summary>
        /// Returns false without changing any field when the event carries no category. Each lookup
        /// passes the field's current value as the default for its key, so a key absent from the
        /// category keeps that value. For example, modulePrice stays 160 from the constructor.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null) {
                return false;
            }
            this.anchorPrice = configCategory.GetValue<double>("anchorPrice", this.anchorPrice);
            this.profileRmPrice = configCategory.GetValue<double>("profileRmPrice", this.profileRmPrice);
            this.upperProfileRmPrice = configCategory.GetValue<double>("upperProfileRmPrice", this.upperProfileRmPrice);
            this.midClampPrice = configCategory.GetValue<double>("midClampPrice", this.midClampPrice);
            this.endClampPrice = configCategory.GetValue<double>("endClampPrice", this.endClampPrice);
            this.crossClampPrice = configCategory.GetValue<double>("crossClampPrice", this.crossClampPrice);
            this.modulePrice = configCategory.GetValue<double>("modulePrice", this.modulePrice);
            this.standPrice = configCategory.GetValue<double>("standPrice", this.standPrice);
            this.endStandPrice = configCategory.GetValue<double>("endStandPrice", this.endStandPrice);
            this.flatRoofProfileRmPrice = configCategory.GetValue<double>("flatRoofProfileRmPrice", this.flatRoofProfileRmPrice);
            return true;
        }

        /// <summary>
        /// Uses the same ten keys as ReadDefaults, so a value written here is read back there.
        /// Returns false with nothing written when there is no category; otherwise returns whatever
        /// PersistChanges reports.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null) {
                return false;
            }
            configCategory.SetValue("anchorPrice", this.anchorPrice);
            configCategory.SetValue("profileRmPrice", this.profileRmPrice);
            configCategory.SetValue("upperProfileRmPrice", this.upperProfileRmPrice);
            configCategory.SetValue("midClampPrice", this.midClampPrice);
            configCategory.SetValue("endClampPrice", this.endClampPrice);
            configCategory.SetValue("crossClampPrice", this.crossClampPrice);
            configCategory.SetValue("modulePrice", this.modulePrice);
            configCategory.SetValue("standPrice", this.standPrice);
            configCategory.SetValue("endStandPrice", this.endStandPrice);
            configCategory.SetValue("flatRoofProfileRmPrice", this.flatRoofProfileRmPrice);
            return configCategory.Configuration.PersistChanges();
        }

        /// <summary>
        /// The ten internal price accessors read and write the fields directly, with no validation
        /// or change notification. Values set through them reach streams, configuration and copies
        /// only through the methods above.
        /// </summary>
        internal double ModulePrice {
            get {
                return this.modulePrice;
            }
            set {
                this.modulePrice = value;
            }
        }

        internal double AnchorPrice {
            get {
                return this.anchorPrice;
            }
            set {
                this.anchorPrice = value;
            }
        }

        internal double CrossClampPrice {
            get {
                return this.crossClampPrice;
            }
            set {
                this.crossClampPrice = value;
            }
        }

        internal double EndClampPrice {
            get {
                return this.endClampPrice;
            }
            set {
                this.endClampPrice = value;
            }
        }

        internal double ProfileRmPrice {
            get {
                return this.profileRmPrice;
            }
            set {
                this.profileRmPrice = value;
            }
        }

        internal double UpperProfileRmPrice {
            get {
                return this.upperProfileRmPrice;
            }
            set {
                this.upperProfileRmPrice = value;
            }
        }

        internal double MidClampPrice {
            get {
                return this.midClampPrice;
            }
            set {
                this.midClampPrice = value;
            }
        }

        internal double StandPrice {
            get {
                return this.standPrice;
            }
            set {
                this.standPrice = value;
            }
        }

        internal double FlatRoofProfileRmPrice {
            get {
                return this.flatRoofProfileRmPrice;
            }
            set {
                this.flatRoofProfileRmPrice = value;
            }
        }

        internal double EndStandPrice {
            get {
                return this.endStandPrice;
            }
            set {
                this.endStandPrice = value;
            }
        }

        /// <summary>
        /// The cast yields null when the base list is null and throws InvalidCastException when the
        /// base holds a list of another type.
        /// </summary>
        public PlantPartsList PartsList {
            get {
                return (PlantPartsList)base.PartsList;
            }
        }
    }
}
