namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    #region using directives

    using System;
    using System.Runtime.Serialization;

    using Brivelin.CyCore.Tools;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyUtil;
    using Brivelin.CyUtil.Configuration;

    #endregion

    /// <summary>
    /// The distance data of the parallel wall tool.
    /// </summary>
    [Serializable]
    public class WallToolData : CyDialogData, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Default parallel distance. It is used whenever no stored value is found.
        /// </summary>
        double parallelDistance = 1.0;

        /// <summary>
        /// Initializes a new instance of the <see cref="WallToolData" /> class.
        /// </summary>
        public WallToolData()
        {
            // do nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WallToolData" /> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public WallToolData(WallToolData source)
            : base(source)
        {
            // The copy constructor copies parallelDistance through CopyValuesTo.
            this.CopyValuesFrom(source);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WallToolData"/> class and restores its state
        /// from the specified <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public WallToolData(SerializationInfo info, StreamingContext context)
            : base()
        {
            // Only ParallelDistance is restored here. The base constructor takes no serialization
            // data, even though GetObjectData also writes base data.
            this.parallelDistance = (double)info.GetValue("ParallelDistance", typeof(double));
        }

        #region public Properties
        /// <summary>
        /// Gets or sets the parallelDistance.
        /// </summary>
        public double ParallelDistance
        {
            get
            {
                return this.parallelDistance;
            }
            set
            {
                this.parallelDistance = value;
            }
        }

        /// <summary>
        /// Gets the typical dialog type associated with this object type.
        /// </summary>
        public override Type DialogType
            {
                get
                {
                    return typeof(WallDistanceDialog);
                }
        }

        /// <summary>
        /// Gets the typical dialog title associated with this object type.
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                return ResourceHelper.GetString("strWallToolParallel");
            }
        }

        #endregion

        #region  Functions
        /// <summary>
        /// Copies the value, properties and settings of this object to the object specified as parameter.
        /// </summary>
        /// <param name="destination">Destinated object for copy.</param>
        /// <exception cref="BaseArgumentNullException"> if the destination is <c> null </c></exception>
        /// <exception cref="BaseInvalidOperationException"> if the destination has wrong type </exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }
            // Copying onto itself has no effect.
            if (destination == this)
            {
                return;
            }
            WallToolData wtData = destination as WallToolData;
            if (!(destination is WallToolData))
            {
                throw new BaseInvalidOperationException("Copy values to object with wrong type.");
            }
            wtData.parallelDistance = this.parallelDistance;

        }

        /// <summary>
        /// Read default options from configuration.
        /// </summary>
        /// <param name="eventArgs">
        /// <see cref="CyDialogDefaultsEventArgs"/> parameter containing the ConfigCategory that
        /// contains the default settings.
        /// </param>
        /// <returns>
        /// <c>true</c> if a configuration category was available, <c>false</c> otherwise
        /// </returns>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                // A missing or null option resets the distance to 1.0 rather than keeping the
                // current value. The stored value must be a boxed double, or the cast throws.
                CyConfigOption option = category.Options["ParallelDistance"];
                if (option != null && option.Value != null)
                {
                    this.parallelDistance = (double)option.Value;
                }
                else
                {
                    this.parallelDistance = 1.0;
                }
                return true;
            }
            else
            {
                this.parallelDistance = 1.0;
                return false;
            }
        }

        /// <summary>
        /// Write default options into dialog storage entire plugin.
        /// </summary>
        /// <param name="eventArgs"> <see cref="CyDialogDefaultsEventArgs"/> parameter containing the ConfigCategory
        /// where the default settings will be saved.
        /// </param>
        /// <returns>
        /// <c>true</c> if any changes are persistend to disk, <c>false</c> otherwise (e. g. if property is read-only)
        /// </returns>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                // The second index argument creates the option if it does not exist. The result is
                // still checked for null.
                CyConfigOption option = category.Options["ParallelDistance", true];
                if (option != null)
                {
                    option.Value = this.parallelDistance;
                }
                // Reports whether the configuration was written to disk.
                return category.Configuration.PersistChanges();
            }
            return false;
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ParallelDistance", this.parallelDistance);
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        public override object Clone()
        {
            return new WallToolData(this);
        }
        #endregion
    }
}
