/*
 * Holds the settings of one roof-mounted solar plant and runs the mounting computation that uses
 * them. Values come from configuration defaults (ReadDefaults and WriteDefaults), from a copy of
 * another instance, or from versioned serialization, where each group of fields is read only when
 * the stored data version is new enough. ComputeRafterLocalAxes moves the rafter axes into
 * plant-local coordinates, trims them to the plant's rafter range and records the widest rafter
 * gap in rafterDistance, which ComputeSystems then uses to filter anchors. ComputeMountingResult
 * and CheckMountingResult pass each mounting area through the shared RafterMountingSystems
 * instance. Around each check, the grid cells listed in invalidIndizies are first reset and then
 * marked as deactivated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.Interfaces;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Graphic;
using Brivelin.CyVisu.Graphic.Objects;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Plants;
using Brivelin.PlugIns.SolarPlants.Tools;
using Infragistics.Shared;

namespace Brivelin.PlugIns.SolarPlants
{
    /// <summary>
    /// Serializable settings object for a roof plant. GetObjectData stamps version 114, and the
    /// deserialization constructor reads each field group only above its own version threshold.
    /// </summary>
    [Serializable]
    [ClassVersion(114)]
    public class BaseRoofSolarPlantProperties : BaseProperties, IExtendedPlantProperties, ICyDialogDefaultsProvider, IPlantPartsList
    {
        #region constants

        /// <summary>
        /// Written into DataVersion on save, so freshly saved data passes every version check in
        /// the deserialization constructor.
        /// </summary>
        private const int dataVersion = 114;

        /// <summary>
        /// Fallback used by ReadDefaults when the configuration category has no "MinExtensionHori"
        /// entry; the default constructor does not apply it, so the field stays 0 until defaults
        /// are read.
        /// </summary>
        protected const double c_MinExtensionHori = 0.05; // m

        protected const double c_MinExtensionVert = 0.05; // m

        protected const double c_MaxExtensionHori = 0.3; // Z.B MSK26CM

        protected const double c_MaxExtensionVert = 0.3; // Z.B MSK26CM

        /// <summary>
        /// Fallback for the "MaxAnchorDistanceHori" key, which backs the MaxAnchorDistanceLower
        /// property.
        /// </summary>
        protected const double c_MaxAnchorDistanceHori = 1.0; // m

        protected const double c_MaxAnchorDistanceVert = 1.0; // m

        protected const double c_AnchorMountingHeight = 0.1; // m

        protected const MountingDirection c_ProfileDirection = MountingDirection.Horizontal;

        /// <summary>
        /// Default anchor id, applied by the default constructor and used by ReadDefaults when the
        /// key is missing.
        /// </summary>
        private const string c_AnchorTypeESTotal = "3536";

        #endregion

        #region field

        /// <summary>
        /// Static and shared by all instances; it is separate from the instance field
        /// systemSupportsOptLaying.
        /// </summary>
        public static bool SystemSupportsOptLaying;

        private PlantPartsList m_PartsList;

        private SystemPreSettings m_SystemSettings;

        /// <summary>
        /// Roof pitch in whole degrees. ComputeDirection overwrites it from the parent crease, so
        /// the stored value matters only until a plant is attached.
        /// </summary>
        private int m_RoofPitch;

        protected ModulesDisplayFilter displayFilter;

        /// <summary>
        /// Azimuth in radians in the range [0, 2π], derived from the crease normal and the north
        /// arrow in ComputeDirection.
        /// </summary>
        private double m_Direction;

        private double m_MinExtensionHori;

        private double m_MinExtensionVert;

        private double m_MaxExtensionHori;

        private double m_MaxExtensionVert;

        private double m_MaxAnchorDistanceHori;

        private double m_MaxAnchorDistanceVert;

        /// <summary>
        /// Set by code outside this class; it is persisted and copied, but nothing here computes
        /// it.
        /// </summary>
        private double m_realAnchorDistanceHori;

        private double m_realAnchorDistanceVert;

        private double m_AnchorMountingHeight;

        private string m_AnchorId;

        private MountingDirection m_ProfileDirection;

        private double m_DistanceX;

        private double m_DistanceY;

        protected double offsetX;

        protected BaseRoofMountingSystem mountingSystem;

        private RoofCladdingType _cladding;

        private bool _freezeDistancX;

        private bool _freezeDistancY;

        /// <summary>
        /// Pairs of [column, row] indices into the plant's MountingGrid. CheckMountingResult first
        /// resets these cells to 0, and EditMountingGridAllocation later marks them Deactivated.
        /// </summary>
        private List<int[]> invalidIndizies;

        protected int maxModulesX;

        protected int maxModulesY;

        private double offsetZ;

        private bool _withArchive;

        /// <summary>
        /// Not persisted: both the deserialization constructor and the default constructor start
        /// with an empty list.
        /// </summary>
        private List<MountingProfileItem> _allowedProfiles;

        protected int rafterStep;

        /// <summary>
        /// Largest x-gap between neighbouring rafter axes after trimming, computed in
        /// ComputeRafterLocalAxes and used by ComputeSystems.
        /// </summary>
        protected double rafterDistance;

        /// <summary>
        /// Validity state of the current configuration. UpdateProperties and ResetInvalidFlag reset
        /// it to No, and UpdateProperties sets Module when no module is chosen.
        /// </summary>
        private InvalidFlags m_InvalidFlags;

        protected bool systemSupportsOptLaying;

        private bool _calculateOptLaying;

        #endregion

        #region ctor

        /// <summary>
        /// The extension, anchor-distance and anchor-height fields stay 0 here; ReadDefaults fills
        /// them from configuration.
        /// </summary>
        public BaseRoofSolarPlantProperties()
            : base(typeof (BaseSolarPlant), 0)
        {
            m_PartsList = new PlantPartsList();
            m_SystemSettings = new SystemPreSettings();
            // A rafter step of 1 matches the fallback used by ReadDefaults.
            rafterStep = 1;
            m_AnchorId = c_AnchorTypeESTotal;
            m_ProfileDirection = c_ProfileDirection;
            // Set defaults
            DisplayFilter = new ModulesDisplayFilter();
            invalidIndizies = new List<int[]>();
            m_RoofPitch = 40;
            _allowedProfiles = new List<MountingProfileItem>();
        }

        /// <summary>
        /// The owned objects and lists are created before CopyValuesTo runs, because CopyProperties
        /// copies into the destination's existing PartsList and SystemSettings through their own
        /// CopyValuesTo.
        /// </summary>
        protected BaseRoofSolarPlantProperties(BaseRoofSolarPlantProperties props)
            : base(props)
        {
            m_PartsList = new PlantPartsList();
            // The display filter is duplicated only here and not in CopyProperties, so a later
            // CopyValuesTo into an existing instance leaves that instance's filter unchanged.
            if (props.DisplayFilter == null)
            {
                DisplayFilter = new ModulesDisplayFilter();
            }
            else
            {
                DisplayFilter = new ModulesDisplayFilter(props.DisplayFilter);
            }
            m_SystemSettings = new SystemPreSettings();
            invalidIndizies = new List<int[]>();
            _allowedProfiles = new List<MountingProfileItem>();
            // Called on the source so that its private fields are written into this new instance.
            props.CopyValuesTo(this);
        }

        /// <summary>
        /// Construction of BaseRoofSolarPlantProperties with SerializationInfo.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        protected BaseRoofSolarPlantProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Each group of fields is read only if the stored version exceeds its threshold, so
            // older data leaves the newer fields at their type defaults. A load failure is logged
            // instead of rethrown, and the fields read up to that point are kept.
            try
            {
                m_PartsList = (PlantPartsList)info.GetValue("PartsList", typeof(PlantPartsList));

                m_SystemSettings = (SystemPreSettings)info.GetValue("systemSettings", typeof(SystemPreSettings));

                m_Direction = info.GetDouble("direction");

                m_MinExtensionHori = info.GetDouble("MinExtensionHori");

                m_MinExtensionVert = info.GetDouble("MinExtensionVert");

                m_MaxExtensionHori = info.GetDouble("MaxExtensionHori");

                m_MaxExtensionVert = info.GetDouble("MaxExtensionVert");

                m_MaxAnchorDistanceHori = info.GetDouble("MaxAnchorDistanceHori");

                m_MaxAnchorDistanceVert = info.GetDouble("MaxAnchorDistanceVert");

                m_AnchorMountingHeight = info.GetDouble("AnchorMountingHeight");

                m_RoofPitch = info.GetInt32("RoofPitch");

                m_AnchorId = info.GetString("AnchorId");

                m_ProfileDirection = (MountingDirection)info.GetValue("ProfileDirection", typeof(MountingDirection));

                // This gate uses the current class version of the runtime type, not the stored
                // DataVersion that the later checks use.
                if (Brivelin.CyUtil.Serialization.Util.GetCurrentClassVersion(GetType().FullName) > 105)
                {
                    rafterStep = info.GetInt32("RafterStep");
                    m_DistanceX = info.GetDouble("DistanceX");
                    m_DistanceY = info.GetDouble("DistanceY");
                }

                // Example: data stored at version 108 reads MaxModulesX/Y and the cladding type,
                // skips the freeze flags and offsetZ, and gets a new empty invalid-index list from
                // the else branch.
                if (DataVersion > 106)
                {
                    maxModulesX = info.GetInt32("MaxModulesX");

                    maxModulesY = info.GetInt32("MaxModulesY");
                }
                if (DataVersion > 107)
                {
                    _cladding = (RoofCladdingType)info.GetValue("CladdingType", typeof(RoofCladdingType));
                }
                if (DataVersion > 108)
                {
                    _freezeDistancX = info.GetBoolean("FreezeDistancX");

                    _freezeDistancY = info.GetBoolean("FreezeDistancY");

                    offsetZ = info.GetDouble("offsetZ");
                }
                if (DataVersion > 109)
                {
                    // A failed "as" cast yields null here; the catch block and the version-109
                    // branch are where an empty list is supplied.
                    invalidIndizies = info.GetValue("InvalidIndizies", typeof(List<int[]>)) as List<int[]>;
                }
                else
                {
                    invalidIndizies = new List<int[]>();
                }

                if (DataVersion > 112)
                {
                    rafterDistance = info.GetDouble("rafterDistance");
                    m_realAnchorDistanceHori = info.GetDouble("realAnchorDistanceHori");
                    m_realAnchorDistanceVert = info.GetDouble("realAnchorDistanceVert");
                    m_InvalidFlags = (InvalidFlags)info.GetInt32("invalidFlags");
                    _withArchive = info.GetBoolean("withArchive");
                }
                if (DataVersion > 113)
                {
                    _calculateOptLaying = info.GetBoolean("calculateOptLaying");
                }
            }
            catch (Exception ex)
            {
                // The exception may occur before invalidIndizies is assigned, and later loops
                // iterate over it, so it must not be left null.
                if (invalidIndizies == null)
                {
                    invalidIndizies = new List<int[]>();
                }

                Logging.Log(this, ex);
            }

            // Neither the allowed profiles nor the display filter is persisted, so each is rebuilt
            // after a load whether or not the load succeeded.
            _allowedProfiles = new List<MountingProfileItem>();

            DisplayFilter = new ModulesDisplayFilter();
        }

        /// <summary>
        /// Clone the BaseRoofSolarPlantProperties object.
        /// </summary>
        /// <returns>Newly created copy of BaseRoofSolarPlantProperties.</returns>
        public override object Clone()
        {
            // Goes through the protected copy constructor, which copies the display filter and
            // then every field that CopyProperties handles.
            return new BaseRoofSolarPlantProperties(this);
        }
        #endregion

        /// <summary>
        /// Used to serialize the BaseRoofSolarPlantProperties object.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Must be set before base.GetObjectData so that the base writes the current version,
            // which the reader then compares against its thresholds.
            DataVersion = dataVersion;
            base.GetObjectData(info, context);

            // The key names below must match those read in the deserialization constructor
            // exactly; a renamed key makes the matching info.Get call throw during load.
            info.AddValue("mountingSystem", mountingSystem);

            info.AddValue("PartsList", m_PartsList);

            info.AddValue("systemSettings", m_SystemSettings);

            info.AddValue("direction", m_Direction);

            info.AddValue("MinExtensionHori", m_MinExtensionHori);

            info.AddValue("MinExtensionVert", m_MinExtensionVert);

            info.AddValue("MaxExtensionHori", m_MaxExtensionHori);

            info.AddValue("MaxExtensionVert", m_MaxExtensionVert);

            info.AddValue("MaxAnchorDistanceHori", m_MaxAnchorDistanceHori);

            info.AddValue("MaxAnchorDistanceVert", m_MaxAnchorDistanceVert);

            info.AddValue("AnchorMountingHeight", m_AnchorMountingHeight);

            info.AddValue("RoofPitch", m_RoofPitch);

            info.AddValue("AnchorId", m_AnchorId);

            info.AddValue("ProfileDirection", m_ProfileDirection);

            info.AddValue("RafterStep", rafterStep);

            info.AddValue("DistanceX", m_DistanceX);

            info.AddValue("DistanceY", m_DistanceY);

            info.AddValue("MaxModulesX", maxModulesX);

            info.AddValue("MaxModulesY", maxModulesY);

            info.AddValue("CladdingType", _cladding);

            info.AddValue("FreezeDistancX", _freezeDistancX);

            info.AddValue("FreezeDistancY", _freezeDistancY);

            info.AddValue("offsetZ", offsetZ);

            info.AddValue("InvalidIndizies", invalidIndizies);

            info.AddValue("rafterDistance", rafterDistance);

            info.AddValue("realAnchorDistanceVert", m_realAnchorDistanceVert);

            info.AddValue("realAnchorDistanceHori", m_realAnchorDistanceHori);

            info.AddValue("invalidFlags", m_InvalidFlags);

            info.AddValue("withArchive", _withArchive);

            info.AddValue("calculateOptLaying", _calculateOptLaying);
        }

        /// <summary>
        /// Copies all properties from this BaseRoofSolarPlantProperties object to another BaseRoofSolarPlantProperties object.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // Throws for null and does nothing when copying onto itself. The explicit cast throws
            // InvalidCastException if the destination is a different dialog-data type.
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            if (destination == this) // nothing to do
            {
                return;
            }

            var bProps = (BaseRoofSolarPlantProperties)destination;

            if (bProps == null)
            {
                throw new BaseArgumentException("Parameter has not type 'BaseGenericRoofPlantProperties'.",
                    "destination");
            }

            // Copies everything except the display filter, the mounting system, CursorOffset and
            // offsetX.
            CopyProperties(bProps);
        }

        /// <summary>
        /// Gets the PartsList list object.
        /// </summary>
        /// <value>The parts list list object.</value>
        public PlantPartsList PartsList
        {
            // The setter replaces the reference, so copies created earlier keep pointing at the
            // old list object.
            get { return m_PartsList; }
            set { m_PartsList = value; }
        }

        /// <summary>
        /// Gets the system settings object.
        /// </summary>
        /// <value>The system settings object.</value>
        public SystemPreSettings SystemSettings
        {
            get { return m_SystemSettings; }
            set { m_SystemSettings = value; }
        }

        /// <summary>
        /// Gets or sets the roof pitch.
        /// </summary>
        /// <value>The RoofPitch.</value>
        public int RoofPitch
        {
            get { return m_RoofPitch; }
            set { m_RoofPitch = value; }
        }

        /// <summary>
        /// Gets or sets the mounting system.
        /// </summary>
        /// <value>The mounting system.</value>
        public BaseRoofMountingSystem MountingSystem
        {
            get { return mountingSystem; }
            set { mountingSystem = value; }
        }

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        public double Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }

        /// <summary>
        /// Gets or sets the minimum ext hori.
        /// </summary>
        /// <value>The minimum ext hori.</value>
        public double MinExtensionHori
        {
            get { return m_MinExtensionHori; }
            set { m_MinExtensionHori = value; }
        }

        /// <summary>
        /// Gets or sets the minimum ext vert.
        /// </summary>
        /// <value>The minimum ext vert.</value>
        public double MinExtensionVert
        {
            get { return m_MinExtensionVert; }
            set { m_MinExtensionVert = value; }
        }

        /// <summary>
        /// Gets or sets the maximum ext hori.
        /// </summary>
        /// <value>The maximum ext hori.</value>
        public double MaxExtensionHori
        {
            get { return m_MaxExtensionHori; }
            set { m_MaxExtensionHori = value; }
        }

        /// <summary>
        /// Gets or sets the maximum ext vert.
        /// </summary>
        /// <value>The maximum ext vert.</value>
        public double MaxExtensionVert
        {
            get { return m_MaxExtensionVert; }
            set { m_MaxExtensionVert = value; }
        }

        /// <summary>
        /// Gets or sets the maximum anchor distance hori.
        /// </summary>
        /// <value>The maximum anchor distance hori.</value>
        public double MaxAnchorDistanceLower
        {
            get { return m_MaxAnchorDistanceHori; }
            set { m_MaxAnchorDistanceHori = value; }
        }

        /// <summary>
        /// Gets or sets the maximum anchor distance vert.
        /// </summary>
        /// <value>The maximum anchor distance vert.</value>
        public double MaxAnchorDistanceUpper
        {
            get { return m_MaxAnchorDistanceVert; }
            set { m_MaxAnchorDistanceVert = value; }
        }

        /// <summary>
        /// Gets or sets the real anchor distance hori.
        /// </summary>
        /// <value>The real anchor distance hori.</value>
        public double RealAnchorDistanceLower
        {
            get { return m_realAnchorDistanceHori; }
            set { m_realAnchorDistanceHori = value; }
        }

        /// <summary>
        /// Gets or sets the real anchor distance vert.
        /// </summary>
        /// <value>The real anchor distance vert.</value>
        public double RealAnchorDistanceUpper
        {
            get { return m_realAnchorDistanceVert; }
            set { m_realAnchorDistanceVert = value; }
        }

        /// <summary>
        /// Gets or sets the anchor mounting height.
        /// </summary>
        /// <value>The anchor mounting height.</value>
        public double AnchorMountingHeight
        {
            get { return m_AnchorMountingHeight; }
            set { m_AnchorMountingHeight = value; }
        }

        /// <summary>
        /// Gets or sets the profile direction.
        /// </summary>
        /// <value>The profile direction.</value>
        public MountingDirection ProfileDirection
        {
            get { return m_ProfileDirection; }
            set { m_ProfileDirection = value; }
        }

        /// <summary>
        /// Gets or sets the anchor id.
        /// </summary>
        /// <value>The anchor id.</value>
        public string AnchorId
        {
            get { return m_AnchorId; }
            set { m_AnchorId = value; }
        }

        public int RafterStep
        {
            get { return rafterStep; }
            set { rafterStep = value; }
        }

        public double DistanceX
        {
            get { return m_DistanceX; }
            set { m_DistanceX = value; }
        }

        public double DistanceY
        {
            get { return m_DistanceY; }
            set { m_DistanceY = value; }
        }

        /// <summary>
        /// Returns the live list, so callers that change it change the pairs used by
        /// CheckMountingResult and EditMountingGridAllocation.
        /// </summary>
        public List<int[]> InvalidIndizies
        {
            get { return invalidIndizies; }
            set { invalidIndizies = value; }
        }

        /// <summary>
        /// Returns false and changes nothing when the event carries no configuration category.
        /// Otherwise every key falls back to the class constant or the literal default, so a
        /// missing key never throws.
        /// </summary>
        public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;

            if (category == null)
            {
                return false;
            }

            m_MinExtensionHori = category.GetValue("MinExtensionHori", c_MinExtensionHori);

            m_MinExtensionVert = category.GetValue("MinExtensionVert", c_MinExtensionVert);

            m_MaxExtensionHori = category.GetValue("MaxExtensionHori", c_MaxExtensionHori);

            m_MaxExtensionVert = category.GetValue("MaxExtensionVert", c_MaxExtensionVert);

            m_MaxAnchorDistanceHori = category.GetValue("MaxAnchorDistanceHori", c_MaxAnchorDistanceHori);

            m_MaxAnchorDistanceVert = category.GetValue("MaxAnchorDistanceVert", c_MaxAnchorDistanceVert);

            m_AnchorMountingHeight = category.GetValue("AnchorMountingHeight", c_AnchorMountingHeight);

            m_AnchorId = category.GetValue("AnchorId", c_AnchorTypeESTotal);

            m_ProfileDirection = category.GetValue("ProfileDirection", c_ProfileDirection);

            rafterStep = category.GetValue("RafterStep", 1);
            // Panel gaps default to 0.02 in both directions when configuration has no value.
            m_DistanceX = category.GetValue("DistanceX", 0.02);
            m_DistanceY = category.GetValue("DistanceY", 0.02);

            return true;
        }

        /// <summary>
        /// Writes the same keys ReadDefaults reads and returns whether the configuration could
        /// persist the changes.
        /// </summary>
        public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;

            if (category == null)
            {
                return false;
            }

            category.SetValue("MinExtensionHori", m_MinExtensionHori);

            category.SetValue("MinExtensionVert", m_MinExtensionVert);

            category.SetValue("MaxExtensionHori", m_MaxExtensionHori);

            category.SetValue("MaxExtensionVert", m_MaxExtensionVert);

            category.SetValue("MaxAnchorDistanceHori", m_MaxAnchorDistanceHori);

            category.SetValue("MaxAnchorDistanceVert", m_MaxAnchorDistanceVert);

            category.SetValue("AnchorMountingHeight", m_AnchorMountingHeight);

            category.SetValue("AnchorId", m_AnchorId);

            category.SetValue("ProfileDirection", m_ProfileDirection);

            category.SetValue("RafterStep", rafterStep);
            category.SetValue("DistanceX", m_DistanceX);
            category.SetValue("DistanceY", m_DistanceY);

            return category.Configuration.PersistChanges();
        }

        /// <summary>
        /// Returns early without touching the result when any argument is null, or when the plant
        /// has no mounting data, areas or result. If HasMountingConstruction is false, the result
        /// is cleared and left empty.
        /// </summary>
        public virtual void ComputeMountingResult(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps, Line3List rafterAxes, double parentDepthOffset, Matrix4 transformation)
        {
            if (panelProps == null || plantProps == null || rafterAxes == null || transformation == null)
            {
                return;
            }

            // Computed before the result is cleared; it also refreshes rafterDistance, which
            // anchor filtering later relies on.
            Line3List rafterLocalAxes = ComputeRafterLocalAxes(rafterAxes, transformation);
            RoofMountingData mountingData = plantProps.MountingData;
            Poly2List mountingAreas = plantProps.MountingAreas;
            RoofMountingResult result = plantProps.MountingResult;

            if (mountingData == null || mountingAreas == null || result == null)
            {
                return;
            }

            try
            {
                result.Clear();
                if (!mountingData.HasMountingConstruction)
                {
                    return;
                }

                // The bounding box is stored on each area's Tag, and the shared instance is
                // re-initialised with the same context before each area is computed.
                foreach (var allocationArea in mountingAreas)
                {
                    allocationArea.Tag = allocationArea.GetBBox();
                    RafterMountingSystems.Instance.InitializeContext(panelProps, plantProps, this, rafterLocalAxes, parentDepthOffset);
                    RafterMountingSystems.Instance.ComputeMountingResult(allocationArea);
                }

                // Module clamp positions are computed only after all areas have been processed;
                // rail clamp positions on the result follow afterwards.
                RafterMountingSystems.Instance.ComputeModuleClampPositions();

                result.ComputeRailClampPositions(plantProps, panelProps);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Returns an empty list, without resetting rafterDistance, when there is no parent plant
        /// or no axes. Otherwise it works on a copy transformed into plant-local space by the
        /// inverse transformation.
        /// </summary>
        private Line3List ComputeRafterLocalAxes(Line3List rafterAxes, Matrix4 transformation)
        {
            var plant = Parent as BaseSolarPlant;

            if (plant == null || rafterAxes.Count < 1)
            {
                return new Line3List();
            }

            Line3List result = rafterAxes.Copy(); // we must work with a copy otherwise grid axes indecies could get changed by this transaction

            // Convert the gridAxes in local coordinates
            result.Transform(transformation.Inverse());

            // Reset so that the maximum below starts from zero; with fewer than two remaining axes
            // it stays 0.
            rafterDistance = 0;

            // Drops the leading FirstRafterIndex axes, then keeps positions 0 to LastRafterIndex
            // of what remains. The second removal is skipped when LastRafterIndex is not below the
            // remaining count.
            result.RemoveRange(0, plant.PlantProps.FirstRafterIndex);
            int diff = result.Count - 1 - plant.PlantProps.LastRafterIndex;

            if (plant.PlantProps.LastRafterIndex < result.Count)
            {
                result.RemoveRange(plant.PlantProps.LastRafterIndex + 1, diff);
            }

            // Takes the largest x-gap between consecutive axis start points. Example: x values 0,
            // 0.8 and 1.7 give gaps 0.8 and 0.9, so rafterDistance becomes 0.9.
            for (int i = 1; i < result.Count; i++)
            {
                double tempWidth = result[i].p1.x - result[i - 1].p1.x;

                if (rafterDistance < tempWidth)
                {
                    rafterDistance = tempWidth;
                }
            }

            return result;
        }

        /// <summary>
        /// Resets the grid cells recorded by the previous check to 0, recomputes the mounting for
        /// every area, and then deactivates whatever pairs invalidIndizies holds at the end.
        /// </summary>
        public virtual void CheckMountingResult(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps, Line3List rafterAxes, double parentDepthOffset, Matrix4 transformation)
        {
            // The loop stops at the first pair outside the grid bounds, so later pairs in the list
            // are not reset.
            foreach (int[] pair in invalidIndizies)
            {
                if (pair[0] >= plantProps.MountingGrid.GetLength(0))
                {
                    break;
                }

                if (pair[1] >= plantProps.MountingGrid.GetLength(1))
                {
                    break;
                }

                plantProps.MountingGrid[pair[0], pair[1]] = 0;
            }
            // Cleared before the recomputation, so only pairs added during this run are
            // deactivated at the end.
            invalidIndizies.Clear();

            if (panelProps == null || plantProps == null || rafterAxes == null || transformation == null)
            {
                return;
            }

            RoofMountingData mountingData = plantProps.MountingData;
            Poly2List mountingAreas = plantProps.MountingAreas;
            RoofMountingResult result = plantProps.MountingResult;

            if (mountingData == null || mountingAreas == null || result == null)
            {
                return;
            }

            try
            {
                result.Clear();
                if (!mountingData.HasMountingConstruction)
                {
                    return;
                }

                // Unlike ComputeMountingResult, the axes are computed only after it is known that
                // a mounting construction exists.
                Line3List rafterLocalAxes = ComputeRafterLocalAxes(rafterAxes, transformation);

                foreach (var allocationArea in mountingAreas)
                {
                    allocationArea.Tag = allocationArea.GetBBox();
                    RafterMountingSystems.Instance.InitializeContext(panelProps, plantProps, this, rafterLocalAxes, parentDepthOffset);
                    // The result is cleared before each area, and once more for a single
                    // recomputation when the shared instance reports NeedRebuild.
                    plantProps.MountingResult.Clear();
                    RafterMountingSystems.Instance.ComputeMountingResult(allocationArea);
                    if (RafterMountingSystems.Instance.NeedRebuild)
                    {
                        plantProps.MountingResult.Clear();
                        RafterMountingSystems.Instance.ComputeMountingResult(allocationArea);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }

            // Runs even when the computation above threw or returned early after the
            // HasMountingConstruction check has passed.
            EditMountingGridAllocation(plantProps.MountingGrid);
        }

        /// <summary>Updates the properties from the plant's and applies them to the given ones.</summary>
        public void UpdateProperties(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps)
        {
            UpdateProperties(panelProps, plantProps, true);
        }

        /// <summary>
        /// Resets the invalid state and offsetX, recomputes direction and pitch from the plant that
        /// owns plantProps, and zeroes the clamp offsets. It also sets both minimum extensions on
        /// the mounting data to 0.025, independent of this object's own extension fields.
        /// </summary>
        public virtual void UpdateProperties(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps, bool applyToGivenProps)
        {

            m_InvalidFlags = InvalidFlags.No;
            offsetX = 0;

            ComputeDirection(((CyDialogData)plantProps).Parent as BaseSolarPlant);

            plantProps.MountingData.EndClampOffset = new Vector3();
            plantProps.MountingData.MidClampOffset = new Vector3();

            plantProps.MountingData.MinExtensionHori = 0.025;
            plantProps.MountingData.MinExtensionVert = 0.025;

            // A missing module is the only invalid state this base method detects.
            if (SystemSettings.Module == null)
            {
                m_InvalidFlags = InvalidFlags.Module;
            }
        }

        public virtual double CalculatePanelOffsetX(Matrix4 transform, double translationX, double panelWidth, bool fromRafter)
        {
            var baseSolarPlant = Parent as BaseSolarPlant;
            Vector3 offset = new Vector3();

            if (baseSolarPlant != null)
            {
                var shape = baseSolarPlant.Parent as BaseRoofShapeEx;

                if (shape != null)
                {
                    var testAngle = Constants.c_HalfPI - baseSolarPlant.ParentRoofCrease.Pitch;
                    var pitch = shape.RoofProps.CladdingProps.CladdingThickness / Util.Cos(baseSolarPlant.ParentRoofCrease.Pitch);
                    var dist = Util.Sqrt(pitch * pitch - shape.RoofProps.CladdingProps.CladdingThickness * shape.RoofProps.CladdingProps.CladdingThickness);

                    offset.z = dist * Util.Cos(testAngle) + 2.0;
                    offset.y = dist * Util.Sin(testAngle) + 2.0;
                }
            }

            return 0.0;
        }

        /// <summary>
        /// Marks each recorded pair inside the grid bounds as Deactivated. Unlike
        /// CheckMountingResult, it skips out-of-range pairs and keeps going, and it swallows
        /// exceptions per pair.
        /// </summary>
        public virtual void EditMountingGridAllocation(MountingGridFieldFlags[,] mountingGrid)
        {
            foreach (int[] pair in invalidIndizies)
            {
                try
                {
                    if (pair[0] < mountingGrid.GetLength(0) && pair[1] < mountingGrid.GetLength(1))
                    {
                        mountingGrid[pair[0], pair[1]] = MountingGridFieldFlags.Deactivated;
                    }
                }
                catch { }
            }
        }

        #region IPlant

        public virtual void PlantChanged()
        {
        }

        public Vector3 CursorOffset
        {
            get;
            internal set;
        }

        /// <summary>
        /// Persisted from version 114 on; it can be set only from inside this assembly.
        /// </summary>
        public bool CalculateOptLaying
        {
            get { return _calculateOptLaying; }
            internal set { _calculateOptLaying = value; }
        }

        public bool AllowContextProfilePlan
        {
            get { return false; }
        }

        /// <summary>
        /// Clears the invalid pairs and recomputes rafterDistance from the axes, discarding the
        /// local axes themselves.
        /// </summary>
        public virtual void BeforeRebuild(Line3List rafterAxes, Matrix4 mat)
        {
            invalidIndizies.Clear();
            ComputeRafterLocalAxes(rafterAxes, mat);
        }

        /// <summary>
        /// Does nothing without an active document and throws if there is no active view. Otherwise
        /// it pushes a panel-removal tool for the view's active foil onto the document's tool
        /// stack.
        /// </summary>
        public void EditModulLayout()
        {
            if (Application.ActiveDocument == null)
            {
                return;
            }

            IView view = Application.ActiveView;

            if (view == null)
            {
                throw new BaseNullReferenceException("Application.ActiveView");
            }

            ToolRemovePanel tool = new ToolRemovePanel(Application.ActiveDocument, view.ActiveFoil);
            view.Document.ToolStack.Push(tool, true);
        }

        public virtual eRoofCreaseAxisType MountingType
        {
            get { return eRoofCreaseAxisType.eDefaultType; }
        }

        public double OffsetZ
        {
            get { return offsetZ; }
            set { offsetZ = value; }
        }

        /// <summary>
        /// A plant on a flat crease (no pitch) lies on the crease: its height offset is reset; on a
        /// pitched crease the offset set from the cladding stays.
        /// </summary>
        internal void UpdateFlatRoofHeight(BaseSolarPlant plant)
        {
            if (plant != null && plant.ParentRoofCrease != null && plant.ParentRoofCrease.Pitch.NearZero())
            {
                offsetZ = 0.0;
            }
        }

        /// <summary>
        /// Requires a chosen module. Example: a module file "Modules/X.obj" sets the panel's
        /// ObjectFile to "Modules/Archiv/X.obj".
        /// </summary>
        public void ReplaceMissingModule(BaseSolarPanelProperties panelProps)

        {
            var folderPath = Path.GetDirectoryName(m_SystemSettings.Module.ObjectFile);

            if (folderPath != null)
            {
                var archiveFolderPath = Path.Combine(folderPath, "Archiv");
                panelProps.ObjectFile = Path.Combine(archiveFolderPath, Path.GetFileName(m_SystemSettings.Module.ObjectFile));
                // Replaces the module with the parts-list panel that has the same article number,
                // matched against the module as it was before this assignment.
                m_SystemSettings.Module = PartsListHandler.Panels.Find(panel => panel.ArticleNumber == m_SystemSettings.Module.ArticleNumber);
            }
        }
        #endregion

        /// <summary>
        /// Returns the plant's maximum extension for the requested axis, or 1 when this object has
        /// no parent plant.
        /// </summary>
        public virtual double CalculateOverhang(double realDistance, bool vertical)
        {
            var baseSolarPlant = Parent as BaseSolarPlant;

            if (baseSolarPlant != null)
            {
                if (vertical)
                {
                    return baseSolarPlant.PlantProps.MountingData.MaxExtensionVert;
                }
                else
                {
                    return baseSolarPlant.PlantProps.MountingData.MaxExtensionHori;
                }
            }
            return 1;
        }

        public void CreateProfilePlan()
        {
        }

        internal int MaxModulesX
        {
            get { return maxModulesX; }
            set { maxModulesX = value; }
        }

        internal int MaxModulesY
        {
            get { return maxModulesY; }
            set { maxModulesY = value; }
        }

        internal bool FreezeDistancX
        {
            get { return _freezeDistancX; }
            set { _freezeDistancX = value; }
        }

        internal bool FreezeDistancY
        {
            get { return _freezeDistancY; }
            set { _freezeDistancY = value; }
        }

        internal InvalidFlags InvalidFlags
        {
            get { return m_InvalidFlags; }
            set { m_InvalidFlags = value; }
        }

        internal bool WithArchive
        {
            get { return _withArchive; }
            set { _withArchive = value; }
        }

        internal double RafterDistance
        {
            get { return rafterDistance; }
            set { rafterDistance = value; }
        }

        /// <summary>
        /// Gets the last computed Profiles.
        /// </summary>
        /// <value>The last computed Profiles, if there are any.</value>
        internal List<MountingProfileItem> ValidProfiles
        {
            get { return _allowedProfiles; }
        }

        internal ModulesDisplayFilter DisplayFilter
        {
            get { return displayFilter; }
            set { displayFilter = value; }
        }

        /// <summary>
        /// The two lists are copied into new List instances, but the int[] pairs and profile items
        /// inside are shared with the source.
        /// </summary>
        private void CopyProperties(BaseRoofSolarPlantProperties destination)
        {
            m_PartsList.CopyValuesTo(destination.m_PartsList);
            if (m_SystemSettings == null)
            {
                m_SystemSettings = new SystemPreSettings(destination.m_SystemSettings);
            }
            else
            {
                m_SystemSettings.CopyValuesTo(destination.m_SystemSettings);
            }

            destination.m_RoofPitch = m_RoofPitch;
            destination.m_Direction = m_Direction;
            destination.m_MinExtensionHori = m_MinExtensionHori;
            destination.m_MinExtensionVert = m_MinExtensionVert;
            destination.m_MaxExtensionHori = m_MaxExtensionHori;
            destination.m_MaxExtensionVert = m_MaxExtensionVert;
            destination.m_MaxAnchorDistanceHori = m_MaxAnchorDistanceHori;
            destination.m_MaxAnchorDistanceVert = m_MaxAnchorDistanceVert;
            destination.m_AnchorMountingHeight = m_AnchorMountingHeight;
            destination.m_AnchorId = m_AnchorId;
            destination.m_ProfileDirection = m_ProfileDirection;

            destination.rafterStep = rafterStep;
            destination.m_DistanceX = m_DistanceX;
            destination.m_DistanceY = m_DistanceY;

            destination.maxModulesX = maxModulesX;
            destination.maxModulesY = maxModulesY;
            destination._cladding = _cladding;
            destination._freezeDistancX = _freezeDistancX;
            destination._freezeDistancY = _freezeDistancY;
            destination.offsetZ = offsetZ;
            destination.invalidIndizies = new List<int[]>(invalidIndizies);
            destination.rafterDistance = rafterDistance;
            destination.m_realAnchorDistanceHori = m_realAnchorDistanceHori;
            destination.m_realAnchorDistanceVert = m_realAnchorDistanceVert;
            destination.m_InvalidFlags = m_InvalidFlags;
            destination._withArchive = _withArchive;
            destination._allowedProfiles = new List<MountingProfileItem>(ValidProfiles);
            destination._calculateOptLaying = _calculateOptLaying;
        }

        /// <summary>
        /// Requires mountingSystem to be set. It keeps the anchors that support the current
        /// cladding type, drop out on the distance rule below and are not archived unless archive
        /// items are allowed.
        /// </summary>
        internal virtual BaseList<MountingSystemItem> ComputeSystems()
        {
            var items = new BaseList<MountingSystemItem>();

            foreach (MountingAnchorItem anchor in mountingSystem.Anchors)
            {
                if (anchor.RoofCladdingTypes.HasFlag(_cladding) && anchor.RoofCladdingTypes.HasFlag(_cladding))
                {
                    // For horizontal profiles, an anchor with a non-zero MaxDistance is skipped
                    // unless that distance exceeds rafterDistance by at least 1e-5. Example: with
                    // rafterDistance 0.9, MaxDistance 0.8 is skipped, 1.0 is kept, and 0 (no
                    // limit) is kept.
                    if (ProfileDirection == MountingDirection.Horizontal && Math.Abs(anchor.MaxDistance) > 0.00001 && anchor.MaxDistance - rafterDistance < 0.00001)
                    {
                        continue;
                    }

                    if (!_withArchive && anchor.IsArchive)
                    {
                        continue;
                    }

                    items.Add(anchor);
                }
            }

            return items;
        }

        /// <summary>
        /// Does nothing without a plant or parent crease. It uses the rotation of the first north
        /// arrow found in the document's object list, or 0 when there is none.
        /// </summary>
        internal void ComputeDirection(BaseSolarPlant plant)
        {
            if (plant != null && plant.ParentRoofCrease != null)
            {
                double northAngle = 0;

                foreach (var item in plant.Document.FoilShell.BaseObjectList)
                {
                    if (item is BNorthArrow)
                    {
                        NorthArrowProperties properties = item.Properties.GetTypedObject(typeof(NorthArrowProperties)) as NorthArrowProperties;

                        if (properties != null)
                        {
                            northAngle = properties.Rotation;
                            break;
                        }
                    }
                }

                Vector3 normal = plant.ParentRoofCrease.GetCreaseNormal();
                // Atan2 plus π/2 rotates the crease normal into an azimuth. Example: a normal (1,
                // 0) gives 0 + π/2 = π/2 before the north angle is added.
                m_Direction = Math.Atan2(normal.y, normal.x) + Constants.c_HalfPI;
                m_Direction += northAngle;

                // Brings the angle into [0, 2π]. Example: -0.5 becomes 2π - 0.5 ≈ 5.78.
                while (m_Direction < 0)
                {
                    m_Direction += Constants.c_TwoPI;
                }
                while (m_Direction > Constants.c_TwoPI)
                {
                    m_Direction -= Constants.c_TwoPI;
                }

                // Converts the crease pitch from radians to whole degrees. Example: 0.6109 rad is
                // about 35.0°, stored as 35.
                m_RoofPitch = Util.RoundToInt(Util.RadiansToDegrees(plant.ParentRoofCrease.Pitch));
            }
        }

        internal virtual PanelOrientation ComputePanelOrientation()
        {
            return PanelOrientation.Portrait;
        }

        /// <summary>
        /// Returns mid clamps and sets end clamps through the out parameter; both are empty when
        /// the mounting system is not a profile system. Requires a chosen module.
        /// </summary>
        internal virtual List<MountingClampItem> ComputeClamps(out List<MountingClampItem> endClamps)
        {
            RoofMountingProfileSystem profileSytem = mountingSystem as RoofMountingProfileSystem;

            endClamps = new List<MountingClampItem>();
            List<MountingClampItem> midClamps = new List<MountingClampItem>();

            if (profileSytem != null)
            {
                // When the module lists no end clamps, any clamp without a ModuleType, or whose
                // ModuleType appears in the module's article name, qualifies, and archived clamps
                // are skipped unless allowed.
                if (m_SystemSettings.Module.EndClamps.Count == 0)
                {
                    foreach (var clamp in profileSytem.Clamps)
                    {
                        if (!_withArchive && clamp.IsArchive)
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(clamp.ModuleType) || m_SystemSettings.Module.ArticleName.Contains(clamp.ModuleType))
                        {
                            endClamps.Add(clamp);
                        }
                    }
                }
                else
                {
                    foreach (var clamp in profileSytem.Clamps)
                    {
                        // With an explicit list, clamps are matched by identifier only and the
                        // archive flag is not checked.
                        if (m_SystemSettings.Module.EndClamps.Contains(clamp.Identifier))
                        {
                            endClamps.Add(clamp);
                        }
                    }

                    if (endClamps.Count == 0)
                    {
                        // With no identifier match, the profile system's own clamp list is
                        // returned as the same list object, so changes to endClamps change that
                        // list.
                        endClamps = profileSytem.Clamps;
                    }
                }

                // Mid clamps follow the same rules as end clamps: filter by module type and
                // archive state when no list is given, otherwise match by identifier and fall back
                // to all mid clamps.
                if (m_SystemSettings.Module.MidClamps.Count == 0)
                {
                    foreach (var clamp in profileSytem.MidClamps)
                    {
                        if (!_withArchive && clamp.IsArchive)
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(clamp.ModuleType) || m_SystemSettings.Module.ArticleName.Contains(clamp.ModuleType))
                        {
                            midClamps.Add(clamp);
                        }
                    }
                    return midClamps;
                }

                foreach (var clamp in profileSytem.MidClamps)
                {
                    if (m_SystemSettings.Module.MidClamps.Contains(clamp.Identifier))
                    {
                        midClamps.Add(clamp);
                    }
                }

                if (midClamps.Count > 0)
                {
                    return midClamps;
                }

                return profileSytem.MidClamps;
            }

            return midClamps;
        }

        internal virtual void ResetInvalidFlag()
        {
            m_InvalidFlags = InvalidFlags.No;
        }

        /// <summary>
        /// Sets the invalid flags anew from the current mounting (the systems add their own checks).
        /// </summary>
        internal virtual void CheckForErrors()
        {
            ResetInvalidFlag();
        }

        /// <summary>
        /// Only the tension anchor id is stored as the anchor id; the profile type is passed on to
        /// the system settings.
        /// </summary>
        internal void SetMountingParams(string anchorId, string tensionAnchorId, string profileType)
        {
            m_AnchorId = tensionAnchorId;
            m_SystemSettings.SetMounting(profileType);
        }

        /// <summary>
        /// After a load, direction and roof pitch are recomputed from the parent plant, replacing
        /// the stored values whenever a plant and crease are present.
        /// </summary>
        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();

            var plant = Parent as BaseSolarPlant;

            ComputeDirection(plant);
        }
    }
}
