/*
 * Holds the totals and settings of a solar plant result: module count, module area, peak power,
 * annual energy and reimbursement, plus regional yield, loss, price and own-consumption settings.
 * Compute adds up the owned list of plant sections into the totals and then derives per-area and
 * reimbursement figures. Compute adds onto the current totals, so Initialize must reset them
 * before each fresh run. Settings persist in two ways: through ISerializable with a version-10
 * layout that converts older data, and through dialog defaults in a configuration category.
 * AddDialogPages binds three dialog pages to this same instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.PlugIns.SolarPlants.Resources;

namespace Brivelin.PlugIns.SolarPlants
{
    /// <summary>
    /// Result and settings data shown by the solar results dialog; copying, cloning and
    /// deserialization all rebuild the plant section list with this instance as the sections'
    /// owner.
    /// </summary>
    [Serializable]
    [ClassVersion(10)]
    public class SolarResultProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Fields

        /// <summary>
        /// The result fields from here to resultFlags are zeroed by Initialize and filled by
        /// Compute; they are not written by GetObjectData.
        /// </summary>
        private int numberOfModules;
        private double moduleArea;
        private double sumPeakPower;
        private double peakPowerPerSquareMeter;
        private double energyPerSquareMeter;
        private double energyPerYear;
        private double reimbursementPerYear;
        private double reimbursementPerSquareMeter;
        private double reimbursementAverage;
        private SolarResultFlags resultFlags;
        /// <summary>
        /// Readonly, so the list instance stays the same for the object's lifetime; copies clear
        /// and refill it rather than replacing it.
        /// </summary>
        private readonly List<PlantSection> plantSections;
        private double regionalSolarYields;
        private SolarReimbursementData reimbursementData;
        private double inverterEfficiency;
        private double commonLosses;
        /// <summary>
        /// These two initial values match the fallbacks in ReadDefaults, and they remain in effect
        /// after loading legacy data, which stores neither value.
        /// </summary>
        private double ownConsumptionPercentage = 0.3;
        private double actualPriceOfPower = 0.2599;
        /// <summary>
        /// Used as the fallback by the constructor, by failed deserialization and by ReadDefaults
        /// when the key is missing.
        /// </summary>
        private const double DefaultRegionalSolarYields = 1.1e6;
        private const string DefaultReimbursementLocale = "DE";
        private const double DefaultInverterEfficiency = 0.95;
        private const double DefaultCommonLosses = 0.20;

        #endregion

        #region Construction

        /// <summary>
        /// Construction
        /// </summary>
        public SolarResultProperties()
            : base(typeof(BaseSolarData), 0)
        {
            // init
            this.DataVersion = 10;
            // The list must exist before Initialize runs; with false, Initialize only zeroes the
            // result fields and leaves the list alone.
            this.plantSections = new List<PlantSection>();
            this.Initialize(false);

            // defaults
            this.regionalSolarYields = DefaultRegionalSolarYields;
            // A new instance starts with the default reimbursement data for the "DE" locale.
            this.reimbursementData = SolarReimbursementData.CreateDefaultData(DefaultReimbursementLocale);
            this.inverterEfficiency = DefaultInverterEfficiency;
            this.commonLosses = DefaultCommonLosses;
        }

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="source"></param>
        public SolarResultProperties(SolarResultProperties source)
            : base(source)
        {
            // plant sections
            this.plantSections = new List<PlantSection>(source.plantSections.Count > 0 ? source.plantSections.Count : 1);
            // Each section is rebuilt with this instance as its owner, so the copy shares no
            // sections with the source.
            foreach (var section in source.plantSections)
                this.plantSections.Add(new PlantSection(this, section));

            // remaining members
            source.CopyValuesTo(this, true);
        }

        /// <summary>
        /// Deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected SolarResultProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // init
            this.plantSections = new List<PlantSection>();
            // Result fields start at zero; only the settings are read from the stream.
            this.Initialize(false);

            // read
            try
            {
                // This key is read for every data version, before the version check.
                this.regionalSolarYields = info.GetDouble("regionalSolarYields");
                if (this.DataVersion >= 10)
                {
                    // Version 10 stores the full reimbursement object and the four scalar settings
                    // under their own keys.
                    this.reimbursementData = (SolarReimbursementData)info.GetValue("reimbursementData", typeof(SolarReimbursementData));
                    this.inverterEfficiency = info.GetDouble("InverterEfficiency");
                    this.commonLosses = info.GetDouble("CommonLosses");
                    this.actualPriceOfPower = info.GetDouble("ActualPriceOfPower");
                    this.ownConsumptionPercentage = info.GetDouble("OwnConsumptionPercentage");
                }
                else
                {
                    // Legacy, convert to new state while buildling our own SolarReimbursementData with the one affected German level.
                    this.reimbursementData = SolarReimbursementData.CreateDefaultData(DefaultReimbursementLocale);
                    // Older data stored four reimbursement levels directly; they overwrite the
                    // first four levels of the default "DE" data, so that data must have at least
                    // four levels.
                    this.reimbursementData.Levels[0] = info.GetDouble("reimbursementLevel1");
                    this.reimbursementData.Levels[1] = info.GetDouble("reimbursementLevel2");
                    this.reimbursementData.Levels[2] = info.GetDouble("reimbursementLevel3");
                    this.reimbursementData.Levels[3] = info.GetDouble("reimbursementLevel4");
                    this.inverterEfficiency = info.GetDouble("InverterEfficiency");
                    double availability = info.GetDouble("Availability");
                    double wiringLosses = info.GetDouble("WiringLosses");
                    double globalLosses = info.GetDouble("GlobalSolarLosses");
                    // Three legacy loss values are merged into one fraction, for example
                    // availability 0.98, wiring 0.02 and global 0.10 give 0.02 + 0.02 + 0.10 =
                    // 0.14.
                    this.commonLosses = (1.0 - availability) + wiringLosses + globalLosses;
                }
            }
            catch (Exception exc)
            {
                // On any read failure, these four settings fall back to the defaults, while the
                // price and own-consumption fields keep whatever value they held when the
                // exception occurred.
                this.regionalSolarYields = DefaultRegionalSolarYields;
                this.reimbursementData = SolarReimbursementData.CreateDefaultData(DefaultReimbursementLocale);
                this.inverterEfficiency = DefaultInverterEfficiency;
                this.commonLosses = DefaultCommonLosses;
                Logging.Log(this, exc);
            }
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // A full copy through the copy constructor, including newly owned plant sections and a
            // cloned reimbursement object.
            return new SolarResultProperties(this);
        }

        #endregion

        #region ISerializable

        /// <summary>
        /// GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // data version
            this.DataVersion = 10;
            // DataVersion is set before the base call, so the object's version matches the
            // version-10 layout written below, which the deserialization constructor expects.
            base.GetObjectData(info, context);

            // save properties
            info.AddValue("regionalSolarYields", this.regionalSolarYields);
            // Stored as it is, so a null reimbursement object is written as null.
            info.AddValue("reimbursementData", this.reimbursementData);
            info.AddValue("InverterEfficiency", this.inverterEfficiency);
            info.AddValue("CommonLosses", this.commonLosses);
            info.AddValue("OwnConsumptionPercentage", this.ownConsumptionPercentage);
            info.AddValue("ActualPriceOfPower", this.actualPriceOfPower);
        }

        #endregion

        #region CyDialogData Implementation

        /// <summary>
        /// CopyValuesTo
        /// </summary>
        /// <param name="destination"></param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // Copying onto itself is a no-op, and a destination of another dialog data type is
            // ignored without error.
            if (destination == null)
                throw new BaseArgumentNullException("destination");
            else if (destination == this)
                return;
            var destData = destination as SolarResultProperties;
            if (destData == null)
                return;
            // Non-minimal copy, so the destination's plant sections are replaced by copies of
            // these.
            CopyValuesTo(destData, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// NumberOfModules
        /// </summary>
        public int NumberOfModules { get { return numberOfModules; } set { numberOfModules = value; } }

        /// <summary>
        /// ModuleArea
        /// </summary>
        public double ModuleArea { get { return moduleArea; } set { moduleArea = value; } }

        /// <summary>
        /// SumPeakPower
        /// </summary>
        public double SumPeakPower { get { return sumPeakPower; } set { sumPeakPower = value; } }

        /// <summary>
        /// PeakPowerPerSquareMeter
        /// </summary>
        public double PeakPowerPerSquareMeter { get { return peakPowerPerSquareMeter; } set { peakPowerPerSquareMeter = value; } }

        /// <summary>
        /// EnergyPerSquareMeter
        /// </summary>
        public double EnergyPerSquareMeter { get { return energyPerSquareMeter; } set { energyPerSquareMeter = value; } }

        /// <summary>
        /// EnergyPerYear
        /// </summary>
        public double EnergyPerYear { get { return energyPerYear; } set { energyPerYear = value; } }

        /// <summary>
        /// ReimbursementPerYear
        /// </summary>
        public double ReimbursementPerYear { get { return reimbursementPerYear; } set { reimbursementPerYear = value; } }

        /// <summary>
        /// ReimbursementPerSquareMeter
        /// </summary>
        public double ReimbursementPerSquareMeter { get { return reimbursementPerSquareMeter; } set { reimbursementPerSquareMeter = value; } }

        /// <summary>
        /// ReimbursementAverage
        /// </summary>
        public double ReimbursementAverage { get { return reimbursementAverage; } set { reimbursementAverage = value; } }

        /// <summary>
        /// ResultFlags
        /// </summary>
        public SolarResultFlags ResultFlags { get { return resultFlags; } set { resultFlags = value; } }

        /// <summary>
        /// RegionalSolarYields
        /// </summary>
        public double RegionalSolarYields 
        { 
            get { return this.regionalSolarYields; } 
            set { this.regionalSolarYields = value; } 
        }

        /// <summary>
        /// ReimbursementData
        /// Copies the value if we are new, clones if the type stayed the same and otherwise replaces the object.
        /// Could be null.
        /// </summary>
        public SolarReimbursementData ReimbursementData
        {
            get { return this.reimbursementData; }
            set
            {
                if (value != null)
                {
                    // Same type and identifier means the values go into the existing instance,
                    // which keeps any outside reference to it valid; otherwise a clone is stored,
                    // so the caller's object is never shared.
                    if (this.reimbursementData != null && this.reimbursementData.GetType() == value.GetType() && this.reimbursementData.Identifier.Equals(value.Identifier))
                        this.reimbursementData.CopyValuesFrom(value);
                    else
                        this.reimbursementData = (SolarReimbursementData)value.Clone();
                }
                else
                    this.reimbursementData = null;
            }
        }

        /// <summary>
        /// InverterEfficiency
        /// </summary>
        public double InverterEfficiency
        {
            get { return inverterEfficiency; }
            set { inverterEfficiency = value; }
        }

        /// <summary>
        /// CommonLosses
        /// </summary>
        public double CommonLosses
        {
            get { return commonLosses; }
            set { commonLosses = value; }
        }

        /// <summary>
        /// This value results from losses and is in [0-1].
        /// </summary>
        public double PerformanceRatio { get { return 1.0 - Util.Max(0.0, Util.Min(1.0, (1.0 - inverterEfficiency + commonLosses))); } }


        /// <summary>
        /// OwnConsumptionPercentage
        /// </summary>
        public double OwnConsumptionPercentage { get { return ownConsumptionPercentage; } set { ownConsumptionPercentage = value; } }


        /// <summary>
        /// ActualPriceOfPower
        /// </summary>
        public double ActualPriceOfPower { get { return actualPriceOfPower; } set { actualPriceOfPower = value; } }

        /// <summary>
        /// PlantSections
        /// </summary>
        internal List<PlantSection> PlantSections { get { return plantSections; } }
        #endregion

        #region ICyDialogPageProvider

        /// <summary>
        /// AddDialogPages
        /// </summary>
        /// <param name="args"></param>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // Without arguments, no page is added and false tells the caller that nothing was
            // provided.
            if (args == null)
                return false;

            // base properties
            args.PageDialog.Text = Strings.strResultsDialog;

            // results page
            var resultsPage = new SolarResultPropertiesPage();
            // Each page gets this instance as its data, so edits on any page act on the same
            // object.
            resultsPage.SetDataReference(this);
            resultsPage.ListImage = Images.imgCalc32;
            resultsPage.TreeImage = Images.imgCalc16;
            // Pages go under the given parent node if there is one, otherwise at the top level of
            // the container.
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(resultsPage);
            else
                args.PageContainer.PageNodes.Add(resultsPage);

            // plants page
            var plantsPage = new SolarResultPlantPage(true);
            plantsPage.SetDataReference(this);
            plantsPage.ListImage = Images.imgPlant32;
            plantsPage.TreeImage = Images.imgPlant16;
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(plantsPage);
            else
                args.PageContainer.PageNodes.Add(plantsPage);

            // settings page
            var settingsPage = new SolarResultParameterPage(true);
            settingsPage.SetDataReference(this);
            settingsPage.ListImage = Images.imgSettings32;
            settingsPage.TreeImage = Images.imgSettings16;
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(settingsPage);
            else
                args.PageContainer.PageNodes.Add(settingsPage);
            // True is returned once all three pages have been added.
            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider

        /// <summary>
        /// ReadDefaults
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // check
            var config = eventArgs.ConfigCategory;
            // Without a configuration category, nothing is read and the current settings remain.
            if (config == null)
                return false;

            // read data
            this.regionalSolarYields = config.GetValue<double>("regionalSolarYields", DefaultRegionalSolarYields);
            // With no stored keys, the locale falls back to "DE" and the identifier to empty, and
            // an empty identifier skips loading stored levels.
            var reimbursementLocale = config.GetValue<string>("reimbursementLocale", DefaultReimbursementLocale);
            var reimbursementIdentifier = config.GetValue<string>("reimbursementIdentifier", string.Empty);
            // Data is recreated only when it is missing or its locale differs; a matching locale
            // keeps the current instance and its values.
            if (this.reimbursementData == null || !this.reimbursementData.Locale.Equals(reimbursementLocale))
                this.reimbursementData = SolarReimbursementData.CreateDefaultData(reimbursementLocale);
            // Stored level data is loaded only when a non-empty identifier differs from the
            // current one, for example a stored identifier equal to the current one leaves the
            // levels untouched.
            if (!string.IsNullOrEmpty(reimbursementIdentifier) && !this.reimbursementData.Identifier.Equals(reimbursementIdentifier))
                this.reimbursementData.ReadFromConfig(SolarReimbursementData.GetReimbursementCategory(reimbursementLocale, reimbursementIdentifier));
            this.inverterEfficiency = config.GetValue<double>("InverterEfficiency", DefaultInverterEfficiency);
            this.commonLosses = config.GetValue<double>("CommonLosses", DefaultCommonLosses);
            // These fallbacks repeat the field initializer values, so a missing key gives the same
            // result as a new instance.
            this.actualPriceOfPower = config.GetValue<double>("ActualPriceOfPower", 0.2599);
            this.ownConsumptionPercentage = config.GetValue<double>("OwnConsumptionPercentage", 0.3);

            return true;
        }

        /// <summary>
        /// WriteDefaults
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // check
            var config = eventArgs.ConfigCategory;
            if (config == null)
                return false;

            // write data
            config.SetValue("regionalSolarYields", this.regionalSolarYields);
            // Without reimbursement data, the locale and identifier keys are not written, so any
            // values stored earlier stay in the configuration.
            if (this.reimbursementData != null)
            {
                config.SetValue("reimbursementLocale", this.reimbursementData.Locale);
                config.SetValue("reimbursementIdentifier", this.reimbursementData.Identifier);
                // The reimbursement object writes its own level data; the keys above only record
                // which locale and identifier to reload.
                this.reimbursementData.WriteToConfig();
            }
            config.SetValue("InverterEfficiency", this.inverterEfficiency);
            config.SetValue("CommonLosses", this.commonLosses);
            config.SetValue("ActualPriceOfPower", this.actualPriceOfPower);
            config.SetValue("OwnConsumptionPercentage", this.ownConsumptionPercentage);

            // The result reflects whether persisting the configuration succeeded, not only whether
            // values were set.
            return config.Configuration.PersistChanges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize(bool initSections)
        {
            // Only result fields are reset; settings such as yields, losses and reimbursement data
            // are untouched.
            moduleArea = 0.0;
            numberOfModules = 0;
            sumPeakPower = 0.0;
            peakPowerPerSquareMeter = 0.0;
            energyPerSquareMeter = 0.0;
            energyPerYear = 0.0;
            reimbursementPerYear = 0.0;
            reimbursementPerSquareMeter = 0.0;
            reimbursementAverage = 0.0;
            resultFlags = SolarResultFlags.None;
            // Pass true to also drop all plant sections, for example before refilling them.
            if (initSections)
                plantSections.Clear();
        }

        /// <summary>
        /// Compute
        /// </summary>
        /// <param name="computeSections">true to call recompute on the sections.</param>
        public void Compute(bool computeSections)
        {
            // Totals accumulate with +=, so callers reset them with Initialize first; otherwise a
            // second run would add on top, for example doubling the module count.
            try
            {
                // gather plant sections data
                foreach (var section in plantSections)
                {
                    // Section area is module width times height times module count, for example
                    // 1.0 by 1.6 with 10 modules adds 16 to moduleArea, and a peak power of 250
                    // adds 2500 to sumPeakPower.
                    moduleArea += (section.Width * section.Height) * section.NumberOfModules;
                    numberOfModules += section.NumberOfModules;
                    sumPeakPower += section.PeakPower * section.NumberOfModules;
                    if (computeSections)
                        section.Calculate();
                }

                // compute specific data
                double averageYield = ComputeAverageYield(moduleArea);
                // With no sections, moduleArea is 0, and these double divisions give NaN or
                // infinity without throwing, so the catch below does not handle that case.
                peakPowerPerSquareMeter = sumPeakPower / moduleArea;
                // For example, a sumPeakPower of 2500 and an average yield of 960 give 2500 * 960
                // / 1000 = 2400.
                energyPerYear = (sumPeakPower * averageYield) / 1000.0;
                energyPerSquareMeter = energyPerYear / moduleArea;

                // compute reimbursement
                if (this.reimbursementData == null)
                    return;
                this.reimbursementPerYear = this.reimbursementData.ComputeReimbursementPerYear(this.sumPeakPower, this.energyPerYear);
                this.reimbursementPerSquareMeter = this.reimbursementPerYear / this.moduleArea;
                // Reimbursement per 1000 energy units, for example 240 per year over an energy of
                // 2400 gives 240 / 2400 * 1000 = 100.
                this.reimbursementAverage = this.reimbursementPerYear / this.energyPerYear * 1000.0;
            }
            catch (Exception exc)
            {
                // A failure is only logged, so fields updated before the exception keep their new
                // values.
                Logging.Log(this, exc);
            }
        }

        /// <summary>
        /// CopyValuesTo
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="minimal">true to leave the plant sections uncopied (minimal).</param>
        void CopyValuesTo(SolarResultProperties destination, bool minimal)
        {
            // copy data
            destination.numberOfModules = this.numberOfModules;
            // The result values are copied field by field; the setting fields are copied after the
            // sections below.
            destination.moduleArea = this.moduleArea;
            destination.sumPeakPower = this.sumPeakPower;
            destination.peakPowerPerSquareMeter = this.peakPowerPerSquareMeter;
            destination.energyPerSquareMeter = this.energyPerSquareMeter;
            destination.energyPerYear = this.energyPerYear;
            destination.reimbursementPerYear = this.reimbursementPerYear;
            destination.reimbursementPerSquareMeter = this.reimbursementPerSquareMeter;
            destination.reimbursementAverage = this.reimbursementAverage;

            // copy plant sections
            if (!minimal)
            {
                // The destination list is cleared and refilled, and every copy is owned by the
                // destination.
                destination.plantSections.Clear();
                foreach (var section in this.plantSections)
                    destination.plantSections.Add(new PlantSection(destination, section));
            }

            // settings
            destination.regionalSolarYields = this.regionalSolarYields;
            // This goes through the property, so the destination copies into its existing object
            // when type and identifier match, or otherwise stores a clone.
            destination.ReimbursementData = this.reimbursementData;
            destination.inverterEfficiency = this.inverterEfficiency;
            destination.commonLosses = this.commonLosses;
            destination.ownConsumptionPercentage = this.ownConsumptionPercentage;
            destination.actualPriceOfPower = this.actualPriceOfPower;
        }

        /// <summary>
        /// ComputeAverageYield
        /// </summary>
        /// <param name="totalArea"></param>
        /// <returns></returns>
        double ComputeAverageYield(double totalArea)
        {
            // Each section adds its area share times its yield, for example areas 16 and 4 out of
            // 20 with yields 1000 and 800 give 0.8 * 1000 + 0.2 * 800 = 960.
            double averageYield = 0.0;
            foreach (var section in plantSections)
            {
                double sectionArea = (section.Width * section.Height) * section.NumberOfModules;
                // A zero total area makes each share NaN or infinity, so the sum is not a usable
                // number.
                averageYield += (sectionArea / totalArea) * section.EffectiveYield; 
            }
            return averageYield;
        }

        #endregion

        #region SolarResultFlags

        /// <summary>
        /// Bit flags, so values can be combined; None means no warning is set.
        /// </summary>
        [Flags]
        public enum SolarResultFlags
        {
            None = 0,
            WarningDifferentModules = 0x1
        }

        #endregion
    }
}
