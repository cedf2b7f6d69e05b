/*
 * Holds the settings of a generic flat-roof solar plant and derives its geometry from a stand file
 * and a module scene file. InitStandData picks stand heights, slope, axis distance and module
 * orientation from a fixed table keyed by the stand file name. LoadObjects runs InitStandData,
 * then loads the horizontal profile and the stand and module scene nodes, and recomputes the field
 * size from the module's extents. Loaded nodes are matched against path caches kept in static
 * fields of GenericFlatElement, so all instances share that cache state. The type-based and copy
 * constructors, Clone, CopyValuesTo and OnReconstructReferences each end by running LoadObjects.
 */
namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Windows.Forms;
    using CyAEC;
    using CyAEC.Elements.Profile;
    using CyGUI.Base;
    using CyMath;
    using CyMath.Geo2D;
    using CyMath.Geo3D;
    using CyUtil;
    using CyUtil.Attributes;
    using CyUtil.Configuration;
    using CyUtil.IO;
    using CyVisu.Public;

    using Brivelin.PlugIns.SolarPlants.Flat.FlatBase;
    using CySolid;
    using PlugIns.SolarPlants.Plants;

    /// <summary>
    /// Properties of a generic flat roof solar plant.
    /// </summary>
    [Serializable]
    [ClassVersion(GenericFlatProperties.CurrentDataVersion)] // Define current version
    public class GenericFlatProperties : FlatRoofBaseProperties, ICyDialogPageProvider
    {
        #region Constants

        /// <summary>
        /// Current data version
        /// </summary>
        private const int CurrentDataVersion = 104;

        /// <summary>
        /// Default width of the profile.
        /// </summary>
        private const double DefaultProfileWidth = 0.04;

        /// <summary>
        /// Default height of the profile.
        /// </summary>
        private const double DefaultProfileHeight = 0.06;

        /// <summary>
        /// Default <see cref="standFile"/>.
        /// </summary>
        internal static readonly string DefaultStandFile = "Pedestal.cyg";

        /// <summary>
        /// Default module scene file, assigned to objectFile by the type-based constructor and
        /// later read back through ObjectFile in LoadObjects.
        /// </summary>
        internal static readonly string DefaultObjectFile = @"*\Flat\Solar_vertikal\SV-235-2.cyg";

        /// <summary>
        /// Candidate profile files; only the first entry is used, as the constructor default and as
        /// the fallback in ReadDefaults.
        /// </summary>
        internal static readonly string[] DefaultProfileFiles =
        {
            @"*\GenericSolar\FlatRoof.profile"
        };

        #endregion Constants

        #region Variables

        /// <summary>
        /// Profile file of the horizontal profile.
        /// </summary>
        private string profileFileH;

        /// <summary>
        /// Stand file.
        /// </summary>
        private string standFile;

        /// <summary>
        /// When true and the orientation is vertical, LoadObjects overwrites standDistance with the
        /// computed field width.
        /// </summary>
        private bool standOnTheEnds;

        /// <summary>
        /// Gap between modules, added to fieldSize.x in LoadObjects after the module extents are
        /// applied.
        /// </summary>
        private double modulDistance = 0.05;

        /// <summary>
        /// Persisted and copied as set, except that LoadObjects replaces it for vertical modules
        /// with standOnTheEnds.
        /// </summary>
        private double standDistance = 1.02;

        /// <summary>
        /// Only stored, persisted to the defaults and copied in this class.
        /// </summary>
        private bool shadowDistAuto = true;

        /// <summary>
        /// Horizontal profile shape, either loaded from ProfileFileH or a 0.04 by 0.06 rectangle;
        /// CreateProfileSolid returns null while it is null.
        /// </summary>
        private Profile2 profile;

        /// <summary>
        /// Bounding-box height of profile, reset to 0 on every LoadObjects and set again only when
        /// a profile exists.
        /// </summary>
        private double profileHeightH;

        /// <summary>
        /// Bounding-box width of profile; unlike the height it is not reset when no profile is
        /// loaded.
        /// </summary>
        private double profileWidthH;

        /// <summary>
        /// Written under the serialization key "clampId" and read back only from data versions
        /// above 102.
        /// </summary>
        private string endClampId = "1536";

        private string midClampId = "2536";

        /// <summary>
        /// <see cref="ISceneNode"/> instance to cache the stand object.
        /// </summary>
        private ISceneNode nodeStand;

        /// <summary>
        /// Lower stand height from the InitStandData table, for example 0.201 for the default
        /// pedestal.
        /// </summary>
        private double standHeight;

        /// <summary>
        /// Upper stand height from the same table, for example 0.387 for the default pedestal.
        /// </summary>
        private double standHeight2;

        private double standLengthY = 1;

        /// <summary>
        /// Stays null until InitStandData runs; the FieldSize getter relies on that null to trigger
        /// lazy setup.
        /// </summary>
        private Vector2 fieldSize;

        /// <summary>
        /// Slope in degrees; InitStandData overwrites it on every LoadObjects, so a value set
        /// through ModuleSlope lasts only until the next reload.
        /// </summary>
        private double moduleSlope = 20;

        /// <summary>
        /// <see cref="ISceneNode"/> instance to cache the module object.
        /// </summary>
        private ISceneNode solarModule;

        /// <summary>
        /// Axis distance from the stand table: 0.48 for the horizontal pedestal and 0.85 for the
        /// vertical stands.
        /// </summary>
        private double axisDistance = 0.85;

        /// <summary>
        /// Decides whether the module's x or y extent becomes the field width in LoadObjects and
        /// which extent ModulProjectionHeight uses.
        /// </summary>
        private eModulOrientation moduleOrientation;

        /// <summary>
        /// Shared by reference with copies made through CopyMembersTo, so a change through one
        /// instance is seen by the others.
        /// </summary>
        private ModulesDisplayFilter modulesDisplayFilter;

        /// <summary>
        /// Only serialized and copied here; read back only from data versions above 103.
        /// </summary>
        private bool isOneTurn = true;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Stored and copied as an opaque string; nothing in this class interprets it.
        /// </summary>
        public string EndClampId
        {
            get { return endClampId; }
            set { endClampId = value; }
        }

        public string MidClampId
        {
            get { return midClampId; }
            set { midClampId = value; }
        }

        public double ProfileHeightH => profileHeightH;

        public double ProfileWidthH => profileWidthH;

        /// <summary>
        /// The setter replaces the cached node without disposing the old one; only LoadObjects
        /// disposes nodes it replaces.
        /// </summary>
        public ISceneNode NodeStand
        {
            get { return nodeStand; }
            set { nodeStand = value; }
        }

        /// <summary>
        /// Value of standHeight, filled in by InitStandData.
        /// </summary>
        public double StandHeight1
        {
            get { return standHeight; }
        }

        public double StandHeight2
        {
            get { return standHeight2; }
        }

        public double StandLengthY
        {
            get { return standLengthY; }
        }

        public ISceneNode SolarModule
        {
            get { return solarModule; }
            set { solarModule = value; }
        }

        /// <summary>
        /// Degrees; the value is replaced from the stand table the next time InitStandData runs.
        /// </summary>
        public double ModuleSlope
        {
            get { return moduleSlope; }
            set { moduleSlope = value; }
        }

        public double AxisDistance
        {
            get { return axisDistance; }
        }

        internal eModulOrientation ModuleOrientation
        {
            get { return moduleOrientation; }
        }

        #endregion Properties


        #region Constructors

        /// <summary>
        /// Uses BaseSolarArea as the base object type and sub-type 0.
        /// </summary>
        public GenericFlatProperties()
            : this(typeof(BaseSolarArea), 0)
        {
        }

        public GenericFlatProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
            // Defaults must be in place before LoadObjects, which reads standFile and ObjectFile
            // to find the scene files.
            profileFileH = DefaultProfileFiles[0];
            standFile = DefaultStandFile;
            objectFile = DefaultObjectFile;
            // Constructor default of 250, whereas ReadDefaults falls back to 0 when the key is
            // missing.
            PeakPower = 250;
            modulesDisplayFilter = new ModulesDisplayFilter();
            // Loads eagerly, so a new instance already has profile, nodes and field size when the
            // files exist.
            LoadObjects();
        }

        public GenericFlatProperties(GenericFlatProperties source)
            : base(source)
        {
            // The copy itself, including cloned scene nodes and the reload, happens in
            // CopyMembersTo.
            if (source == null)
                throw new BaseArgumentNullException(nameof(source));

            source.CopyMembersTo(this);
        }

        /// <summary>
        /// Fields not read here keep their initializers, and no objects are loaded;
        /// OnReconstructReferences calls LoadObjects later.
        /// </summary>
        protected GenericFlatProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            try
            {
                profileFileH = info.GetString("profileFileH");
                standFile = info.GetString("standFile");
                standOnTheEnds = info.GetBoolean("standOnTheEnds");

                modulDistance = info.GetDouble("modulDistance");
                standDistance = info.GetDouble("standDistance");
                shadowDistAuto = info.GetBoolean("shadowDistAuto");

                // Clamp ids exist only from version 103 on; older data keeps the initializer
                // values.
                if (DataVersion > 102)
                {
                    endClampId = info.GetString("clampId");
                    midClampId = info.GetString("midClampId");
                }

                if (DataVersion > 103)
                {
                    isOneTurn = info.GetBoolean("isOneTurn");
                }
            }
            catch (System.Exception e)
            {
                Logging.Log(this, e);
            }
        }

        #endregion Constructors


        #region Methods

        /// <summary>
        /// Guards against copying onto itself and against a destination of another type before
        /// copying base values and then this class's members.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
                throw new BaseArgumentNullException(nameof(destination));

            if (destination == this)
                return;

            GenericFlatProperties dest = destination as GenericFlatProperties;
            if (dest == null)
                throw new BaseArgumentException("Parameter has not type '" + (nameof(GenericFlatProperties)) + "'.", nameof(destination));

            base.CopyValuesTo(dest);
            CopyMembersTo(dest);
        }

        /// <summary>
        /// Loads the stored defaults into this instance; missing keys fall back to the given
        /// defaults, so standOnTheEnds becomes true even though the field starts false. Objects are
        /// not reloaded here.
        /// </summary>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
                return false;   // Should not occur
            base.ReadDefaults(eventArgs);
            PeakPower = config.GetValue("PeakPower", 0d);
            profileFileH = config.GetValue("profileFileH", DefaultProfileFiles[0]);
            standFile = config.GetValue("standFile", DefaultStandFile);
            modulDistance = config.GetValue("modulDistance", modulDistance);
            standDistance = config.GetValue("standDistance", standDistance);
            standOnTheEnds = config.GetValue("standOnTheEnds", true);
            shadowDistAuto = config.GetValue("shadowDistAuto", true);
            return true;
        }

        /// <summary>
        /// Writes the same keys that ReadDefaults reads and reports the result of persisting the
        /// configuration.
        /// </summary>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null)
                return false;   // Should not occur
            base.WriteDefaults(eventArgs);
            config.SetValue("PeakPower", PeakPower);
            config.SetValue("profileFileH", profileFileH);
            config.SetValue("standFile", standFile);
            config.SetValue("modulDistance", modulDistance);
            config.SetValue("standDistance", standDistance);
            config.SetValue("standOnTheEnds", standOnTheEnds);
            config.SetValue("shadowDistAuto", shadowDistAuto);
            return config.Configuration.PersistChanges();
        }

        /// <summary>
        /// Adds one page bound to this instance, under the parent page node when there is one, else
        /// at the top of the page container.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
                return false;
            GenericFlatPropertiesPage page = new GenericFlatPropertiesPage();
            page.SetDataReference(this);
            page.ListImage = Brivelin.PlugIns.SolarPlants.Resources.Images.imgSolarPlant32;
            page.TreeImage = Brivelin.PlugIns.SolarPlants.Resources.Images.imgSolarPlant16;
            page.Text = Brivelin.PlugIns.SolarPlants.Resources.Strings.strGenericFlatRoofSingular;
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(page);
            else
                args.PageContainer.PageNodes.Add(page);
            return true;
        }

        public override object Clone()
        {
            return new GenericFlatProperties(this);
        }

        /// <summary>
        /// Writes every field that the serialization constructor reads; endClampId goes under the
        /// key "clampId".
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stamps the current version before the base data is written, so data saved here
            // passes both version checks of the constructor.
            DataVersion = CurrentDataVersion;
            base.GetObjectData(info, context);
            info.AddValue("profileFileH", profileFileH);
            info.AddValue("standFile", standFile);
            info.AddValue("standOnTheEnds", standOnTheEnds);
            info.AddValue("modulDistance", modulDistance);
            info.AddValue("standDistance", standDistance);
            info.AddValue("shadowDistAuto", shadowDistAuto);
            info.AddValue("clampId", endClampId);
            info.AddValue("midClampId", midClampId);
            info.AddValue("isOneTurn", isOneTurn);
        }

        public override void InitRebuild()
        {
        }

        public override Type RowElementType => typeof(GenericFlatElement);

        /// <summary>
        /// Vertical rise of a sloped module: the extent along the slope times sin(slope). Example:
        /// width 1.0 at 20 degrees gives 1.0 × 0.342 ≈ 0.342. A missing module node first triggers
        /// LoadObjects, which also sets the extents and orientation.
        /// </summary>
        public override double ModulProjectionHeight
        {
            get
            {
                if (solarModule == null)
                    LoadObjects();

                if (moduleOrientation == eModulOrientation.horizontal)
                {
                    return width * Math.Sin(moduleSlope * Math.PI / 180);
                }
                else
                {
                    return height * Math.Sin(moduleSlope * Math.PI / 180);
                }
            }
        }

        /// <summary>
        /// Lazy: the first read fills the size from the stand table if LoadObjects has not run yet.
        /// </summary>
        public override Vector2 FieldSize
        {
            get
            {
                if (fieldSize == null)
                    InitStandData();
                return fieldSize;
            }
        }

        public string TypeName => Brivelin.PlugIns.SolarPlants.Resources.Strings.strModule0;

        public string ModuleFile => ObjectFile;

        public string StandFile
        {
            get { return standFile; }
            set { standFile = value; }
        }

        /// <summary>
        /// Only the horizontal mounting type has a profile file; every other direction gets null.
        /// </summary>
        public string GetProfileFile(eProfileMountingType direction)
        {
            if (direction == eProfileMountingType.horizontal)
            {
                return ProfileFileH;
            }
            return null;
        }

        /// <summary>
        /// Deserialized instances get their profile and scene nodes here, since the serialization
        /// constructor loads nothing.
        /// </summary>
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            LoadObjects();
        }

        #region Public Properties

        public bool StandOnTheEnds
        {
            get { return standOnTheEnds; }
            set { standOnTheEnds = value; }
        }

        public double ModuleDistance
        {
            get { return modulDistance; }
            set { modulDistance = value; }
        }

        public double StandDistance
        {
            get { return standDistance; }
            set { standDistance = value; }
        }

        public bool ShadowDistAuto
        {
            get { return shadowDistAuto; }
            set { shadowDistAuto = value; }
        }

        /// <summary>
        /// Stored relative to the profile default paths and returned as an absolute path, or an
        /// empty string when unset.
        /// </summary>
        public string ProfileFileH
        {
            get { return (!string.IsNullOrEmpty(profileFileH) ? GetAbsoluteFileName(profileFileH) : string.Empty); }
            set
            {
                // Null or empty clears the stored file.
                if (string.IsNullOrEmpty(value))
                {
                    profileFileH = value;
                }
                else
                {
                    string val = GetRelativeFileName(value);
                    // GetRelativeFileName returns null for a nonexistent absolute path; such a
                    // value is ignored and the previous file stays.
                    if (!string.IsNullOrEmpty(val))
                    {
                        profileFileH = val;
                    }
                }
            }
        }

        /// <summary>
        /// Display filter for modules.
        /// </summary>
        public ModulesDisplayFilter ModulesDisplayFilter
        {
            get { return modulesDisplayFilter; }
            set { modulesDisplayFilter = value; }
        }

        #endregion Public Properties

        #region Internal Methods

        /// <summary>
        /// Fills stand geometry from a fixed table by stand file name; unknown names, including
        /// null, get the same values as the default pedestal.
        /// </summary>
        internal void InitStandData()
        {
            if (fieldSize == null)
                fieldSize = new Vector2();

            if (standFile == "259_586_20.cyg" || standFile == "Pedestal.cyg")
            {
                fieldSize.x = 2.04;
                fieldSize.y = 0.517;
                // atan2(186, 517) ≈ 19.79 degrees, from the rise and depth used for this stand.
                moduleSlope = Math.Atan2(186.0, 517.0) * 180.0 / Math.PI;
                standHeight = 0.201;
                standHeight2 = 0.387;
                standLengthY = 0.517;
                axisDistance = 0.48;
                moduleOrientation = eModulOrientation.horizontal;
            }
            else if (standFile == "259_587_20.cyg" || standFile == "VerticalPedestal.cyg")
            {
                fieldSize.x = 1.020;
                fieldSize.y = 0.864;
                // atan2(313, 864) ≈ 19.92 degrees.
                moduleSlope = Math.Atan2(313.0, 864.0) * 180.0 / Math.PI;
                standHeight = 0.247;
                standHeight2 = 0.560;
                standLengthY = 0.864;
                axisDistance = 0.85;
                moduleOrientation = eModulOrientation.vertical;
            }
            else if (standFile == "259_588_30.cyg")
            {
                fieldSize.x = 1.02;
                fieldSize.y = 0.796;
                // atan2(456, 796) ≈ 29.81 degrees.
                moduleSlope = Math.Atan2(456.0, 796.0) * 180.0 / Math.PI;
                standHeight = 0.312;
                standHeight2 = 0.768;
                standLengthY = 0.796;
                axisDistance = 0.85;
                moduleOrientation = eModulOrientation.vertical;
            }
            else
            {
                fieldSize.x = 2.04;
                fieldSize.y = 0.517;
                moduleSlope = Math.Atan2(186.0, 517.0) * 180.0 / Math.PI;
                standHeight = 0.201;
                standHeight2 = 0.387;
                standLengthY = 0.517;
                axisDistance = 0.48;
                moduleOrientation = eModulOrientation.horizontal;
            }
        }

        /// <summary>
        /// Gets the filename relative to the default profile paths (if the file exists).
        /// </summary>
        /// <param name="fullFilename">Full filename</param>
        internal static string GetRelativeFileName(string fullFilename)
        {
            // Results: null for empty input, the input itself when already relative, a path
            // relative to the profile default paths (or the full path) for an existing file, and
            // null for an absolute path that does not exist.
            string cygFile = null;
            if (string.IsNullOrEmpty(fullFilename))
                return null;

            if (PathListItem.IsRelativePath(fullFilename))
                return fullFilename;

            if (System.IO.File.Exists(fullFilename))
            {
                IFileTypeCategory cat = IOManager.IOCategories[AECCategoryType.AEC_CAT_PROFILE];
                if (cat != null)
                {
                    cygFile = cat.DefaultPaths.GetRelativePath(fullFilename) ?? fullFilename;
                }
                else
                {
                    cygFile = fullFilename;
                }
            }
            return cygFile;
        }

        /// <summary>
        /// Gets the filename with the full path resolved from the default profile paths.
        /// </summary>
        /// <param name="filename">Only filename</param>
        internal static string GetAbsoluteFileName(string filename)
        {
            IFileTypeCategory cat = IOManager.IOCategories[AECCategoryType.AEC_CAT_PROFILE];
            if (cat != null)
            {
                // Resolves the name against the profile default paths; without a profile category
                // the name is returned unchanged.
                return cat.DefaultPaths.GetAbsolutePath(filename);
            }
            return filename;
        }

        /// <summary>
        ///  Creates a solid by sweeping the profile along an axis.
        /// </summary>
        /// <param name="axis"></param>
        /// <returns>Created solid</returns>
        public Solid CreateProfileSolid(Line3 axis, double slope)
        {
            // The slope is used in radians here, unlike moduleSlope, which is kept in degrees.
            // Returns null for a missing or zero-length axis or when LoadObjects has not produced
            // a profile.
            if (axis == null || Util.NearZero(axis.Length))
                return null;
            if (profile == null)
                return null;
            // Works on a polygon obtained from the profile, then transforms and sweeps it.
            Poly3 poly3 = profile.GetPoly3(true, Util.WindingRule.Default);

            // Orients the profile with a Y rotation and an X rotation by the slope, then moves it
            // to the axis start so the sweep begins there.
            Matrix4 mat = Matrix4.RotationY(0.0, -1.0) * Matrix4.RotationX(Math.Cos(slope), Math.Sin(slope)) * Matrix4.Translation(axis.p1);
            poly3.Transform(mat);
            poly3.Closed = true;

            Solid solid1 = new Solid();
            // Sweeps the placed profile along the full axis vector from p1 to p2.
            solid1.Sweep(poly3, axis.p2 - axis.p1, 0, 0, 0);
            return solid1;
        }

        internal void LoadObjects()
        {
            try
            {
                // Resets slope, orientation and field size from the stand table first; the module
                // section below then overwrites the field size from real extents.
                InitStandData();
                IFileTypeCategory cat = IOManager.IOCategories[AECCategoryType.AEC_CAT_PROFILE];
                if (cat == null || cat.IORegister == null)
                    return;
                // The loader is found by the .profile extension, so only the extension of this
                // name matters.
                ProfileLoader p = cat.IORegister.FindLoaderByExtension("test.profile") as ProfileLoader;
                if (p == null)
                    return;
                string loadname = ProfileFileH;
                // A missing or unset profile file falls back to a default rectangular section
                // instead of failing.
                if (string.IsNullOrEmpty(loadname) || !System.IO.File.Exists(loadname))
                {
                    profile = new Profile2(Poly2.CreateShapeRectangular(DefaultProfileWidth, DefaultProfileHeight));
                }
                else
                    profile = p.Load(loadname) as Profile2;

                profileHeightH = 0.0;
                if (profile != null)
                {
                    profileHeightH = profile.GetBBox().Height;
                    profileWidthH = profile.GetBBox().Width;
                }

                // Stand object
                try
                {
                    string standPath = System.IO.Path.Combine(SolarPlants.dataPath, SolarPlants.FlatRoofAreaIndexKey);
                    standPath = System.IO.Path.Combine(standPath, standFile);
                    // Reloads only when the shared cached path differs (ignoring case) or this
                    // instance has no node, so instances holding a node for the cached path keep
                    // it.
                    if ((string.Compare(GenericFlatElement.cachedStandFile, standPath, StringComparison.OrdinalIgnoreCase) != 0) || (nodeStand == null))
                    {
                        // If the file is missing, the existing node, possibly null, is kept.
                        if (System.IO.File.Exists(standPath))
                        {
                            // Disposes the previous scene node before the new one replaces it.
                            // CopyMembersTo gives other instances copies of it, not this node.
                            if (nodeStand != null)
                            {
                                SceneManager.DisposeSceneNode(nodeStand);
                            }
                            nodeStand = SceneManager.LoadSceneNode(standPath);
                            nodeStand.HardCenterObject();
                            GenericFlatElement.cachedStandFile = standPath;
                        }
                    }
                }
                catch
                {
                    // Probably the file does not exist
                    standFile = null;
                    // After a failure the stand file is cleared, so the next InitStandData takes
                    // the default branch, and the cache is cleared to force a reload.
                    GenericFlatElement.cachedStandFile = "";
                }

                // Module object
                try
                {
                    string objectPath = ObjectFile;
                    // Same shared-cache rule as the stand; a reload also refreshes the shared 2D
                    // module symbol.
                    if ((string.Compare(GenericFlatElement.cachedObjectFile, objectPath, StringComparison.OrdinalIgnoreCase) != 0) || (solarModule == null))
                    {
                        if (System.IO.File.Exists(objectPath))
                        {
                            if (solarModule != null)
                            {
                                SceneManager.DisposeSceneNode(solarModule);
                            }
                            solarModule = SceneManager.LoadSceneNode(objectPath);
                            solarModule.HardCenterObject();
                            GenericFlatElement.moduleSymbol2D = SolarPlants.LoadModelObject(solarModule);
                            GenericFlatElement.cachedObjectFile = objectPath;
                        }
                    }
                    if (solarModule != null)
                    {
                        Vector3 extents = solarModule.GetWorldExtends();

                        if (extents != null)
                        {
                            // An infinite x extent leads to one dispose-and-reload of the module,
                            // after which the extents are read again.
                            if (Double.IsInfinity(extents.x))
                            {
                                SceneManager.DisposeSceneNode(solarModule);
                                solarModule = SceneManager.LoadSceneNode(objectPath);
                                solarModule.HardCenterObject();
                                GenericFlatElement.moduleSymbol2D = SolarPlants.LoadModelObject(solarModule);
                                GenericFlatElement.cachedObjectFile = objectPath;
                                extents = solarModule.GetWorldExtends();
                            }
                            width = extents.x;
                            height = extents.y;
                            depth = extents.z;
                        }
                        // Horizontal modules lie across the row: height becomes the field width
                        // and width the depth. Example: extents 1.65 × 0.99 at 19.79 degrees with
                        // a 0.05 gap give x = 0.99 + 0.05 = 1.04 and y = 1.65 × cos(19.79°) ≈
                        // 1.55.
                        if (moduleOrientation == eModulOrientation.horizontal)
                        {
                            fieldSize.x = height;
                            fieldSize.y = width;
                        }
                        else
                        {
                            fieldSize.x = width;
                            fieldSize.y = height;
                        }
                        // Depth is projected onto the roof plane by the slope, then the module gap
                        // is added to the width.
                        fieldSize.y *= Math.Cos(moduleSlope * Math.PI / 180);
                        fieldSize.x += modulDistance;

                        if (moduleOrientation == eModulOrientation.vertical && standOnTheEnds)
                        {
                            standDistance = fieldSize.x;
                        }
                    }
                }
                catch
                {
                    // Probably the file does not exist
                    GenericFlatElement.cachedObjectFile = "";
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner blocks are only logged at debug level; fields set
                // before the failure keep their new values.
                Logging.Log(null, "Invalid setup - Pedestal object data not found!", ex, LoggingType.Debug);
            }
        }

        /// <summary>
        /// Copies the cached scene nodes, because LoadObjects disposes the node it replaces, and
        /// shares the display filter instance, then loads the objects again for the target.
        /// </summary>
        private void CopyMembersTo(GenericFlatProperties target)
        {
            target.profileFileH = profileFileH;
            target.standFile = standFile;
            // The target gets its own clones; its LoadObjects then keeps them when the shared
            // cached path still matches, since the clones are not null.
            target.nodeStand = nodeStand?.Clone();
            target.solarModule = solarModule?.Clone();
            target.modulDistance = modulDistance;
            target.standDistance = standDistance;
            target.standOnTheEnds = standOnTheEnds;
            target.shadowDistAuto = shadowDistAuto;
            target.endClampId = endClampId;
            target.midClampId = midClampId;
            target.modulesDisplayFilter = modulesDisplayFilter;
            target.isOneTurn = isOneTurn;
            target.LoadObjects();
        }

        #endregion Internal Methods

        #endregion Methods
    }
}
