using System;
using System.Runtime.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// Class implementing ImportOptions to be write to or read from respective file.
    /// </summary>
    [Serializable()]
    [ClassVersionAttribute(iVersion)]
    public class ImportOptions : CyDialogData, ICyDialogDefaultsProvider
    {
        #region Private data
        /// <summary>
        /// Indicates whether import is to be ignored color settings (TRUE).
        /// </summary>
        private bool m_bIgnoreColors;

        /// <summary>
        /// Scaling factor applied for drawing.
        /// </summary>
        private double m_dScaling;

        /// <summary>
        /// Indicates whether import is to be swap black/white color (TRUE).
        /// </summary>
        private bool m_bSwapBlackWhite;

        /// <summary>
        /// The current version of its data.
        /// </summary>
        private const int iVersion = 10;
        #endregion

        #region Constructors
        /// <summary>
        /// The default constructor.
        /// </summary>
        public ImportOptions()
            : base()
        {
            // Set current version info.
            this.DataVersion = iVersion;

            // Setup defaults.
            m_bIgnoreColors = true;
            // Defaults are no scaling, colours ignored and black/white left unswapped.
            m_dScaling = 1.0;
            m_bSwapBlackWhite = false;
        }

        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="options">Import options to be copied.</param>
        /// <exception cref="BaseArgumentNullException">Thrown if options data is <c>NULL</c>.</exception>
        public ImportOptions(ImportOptions options)
            : base(options)
        {
            if (options == null)
                throw new BaseArgumentNullException("options");
            // Only the three option fields are copied here; the base constructor handles the rest.
            options.CloneTo(this);
        }

        /// <summary>
        ///  Deserialization constructor used to rebuild instance with context data
        ///  read from proper stream.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext.</param>
        protected ImportOptions(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // IgnoreColors and Scaling are read with no version check, so every stored stream must
            // contain them.
            m_bIgnoreColors = info.GetBoolean("IgnoreColors");
            m_dScaling = info.GetDouble("Scaling");
            // Data older than version 10 has no SwapBlackWhite entry and keeps false.
            m_bSwapBlackWhite = false;

            // A missing entry is logged and the false default is kept, so a damaged stream still
            // deserialises.
            try
            {
                if (this.DataVersion >= 10)
                    m_bSwapBlackWhite = info.GetBoolean("SwapBlackWhite");
            }
            catch (Exception e)
            {
                Logging.Log(this, "Deserialization constructor.", e);
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets a value whether import is ignoring drawing colors.
        /// </summary>
        public bool IgnoreColors
        {
            get { return m_bIgnoreColors; }
            set { m_bIgnoreColors = value; }
        }

        /// <summary>
        /// Gets or sets scaling factor applied for drawing.
        /// </summary>
        public double Scaling
        {
            get { return m_dScaling; }
            set { m_dScaling = value; }
        }

        /// <summary>
        /// Gets or sets a value whether import is to be swap black/white color.
        /// </summary>
        public bool SwapBlackWhite 
        {
            get { return m_bSwapBlackWhite; } 
            set { m_bSwapBlackWhite = value; } 
        }
        #endregion

        #region CyDialogData overrides
        /// <summary>
        /// Copies values of itself to another <c>CyDialogData</c> instance.
        /// </summary>
        /// <param name="destination">Destination settings.</param>
        /// <exception cref="BaseArgumentNullException">Thrown if parameter is <c>NULL</c>.</exception>
        /// <exception cref="BaseArgumentException">Thrown if parameter has not proper type.</exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // Sanity checking ...
            if (destination == null)
                throw new BaseArgumentNullException("destination");

            // Check pointer for applied itself.
            if (destination == this)
                return;

            // Check for adequate object type.
            if ((destination as ImportOptions) == null)
                throw new BaseArgumentException("Parameter has not type 'ImportOptions'.", "destination");

            // All right, set members to destination.
            CloneTo(destination as ImportOptions);
        }
        #endregion

        #region ICyDialogDefaultsProvider Members
        /// <summary>
        /// Initializes those values from registry needed by dialog public properties.
        /// </summary>
        /// <param name="eventArgs">Event arguments including sub category name and prefix index.</param>
        /// <returns>True upon success, otherwise-false.</returns>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Sanity checking ...
            CyConfigCategory category = eventArgs.ConfigCategory;
            // Embedded categories get their own sub-category per prefix index, so several dialogs
            // do not share one set of settings.
            if (GlobalConfig.IsEmbeddedCategory(category, this))
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            if (category == null)
                return false;

            CyConfigOption option;
            // Options that are missing or null keep their current values; a stored value of a
            // different type would throw in the cast.
            option = category.Options["IgnoreColors"];
            if (option != null && option.Value != null)
                m_bIgnoreColors = (bool)option.Value;
            option = category.Options["Scaling"];
            if (option != null && option.Value != null)
                m_dScaling = (double)option.Value;
            option = category.Options["SwapBlackWhite"];
            if (option != null && option.Value != null)
                m_bSwapBlackWhite = (bool)option.Value;

            // All right.
            return true;
        }

        /// <summary>
        /// Saves defaults of public properties to corresponding registry entries.
        /// </summary>
        /// <param name="eventArgs">Event arguments including sub category name and prefix index.</param>
        /// <returns>True upon success, otherwise-false.</returns>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Sanity checking ...
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (GlobalConfig.IsEmbeddedCategory(category, this))
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            if (category == null)
                return false;

            CyConfigOption option;
            // The true argument creates the option when it does not exist yet, so a first save
            // writes all three values.
            option = category.Options["IgnoreColors", true];
            if (option != null)
                option.Value = m_bIgnoreColors;
            option = category.Options["Scaling", true];
            if (option != null)
                option.Value = m_dScaling;
            option = category.Options["SwapBlackWhite", true];
            if (option != null)
                option.Value = m_bSwapBlackWhite;

            // All right.
            return category.Configuration.PersistChanges();
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Create deep copy of itself.
        /// </summary>
        /// <returns>Copy of itself.</returns>
        public override object Clone()
        {
            return new ImportOptions(this);
        }
        #endregion

        #region ISerializable methods
        /// <summary>
        /// Populate the <c>SerializationInfo</c> object with
        /// required data to deserialize instance.
        /// </summary>
        /// <param name="info">SerializationInfo.</param>
        /// <param name="context">StreamingContext</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Set up current version info.
            this.DataVersion = iVersion;

            // DataVersion is set before the base call so the stream records version 10, which the
            // deserialisation constructor checks.
            base.GetObjectData(info, context);

            info.AddValue("IgnoreColors", m_bIgnoreColors);
            info.AddValue("Scaling", m_dScaling);
            info.AddValue("SwapBlackWhite", m_bSwapBlackWhite);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Clones data of 'this' to "destination".
        /// </summary>
        /// <param name="destination">Destination options.</param>
        private void CloneTo(ImportOptions destination)
        {
            destination.m_bIgnoreColors = m_bIgnoreColors;
            destination.m_dScaling = m_dScaling;
            destination.m_bSwapBlackWhite = m_bSwapBlackWhite;
        }
        #endregion
    }
}
