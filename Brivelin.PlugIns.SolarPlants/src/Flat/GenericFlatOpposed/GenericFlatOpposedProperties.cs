#region Using directives

using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Profile;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants;
using Brivelin.PlugIns.SolarPlants.Flat.FlatBase;
using Brivelin.PlugIns.SolarPlants.Plants;
using Brivelin.PlugIns.SolarPlants.Resources;

#endregion

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed
{
    /// <summary>
    /// Specific solar power panel properties - Generic Flat
    /// </summary>
    [Serializable]
    [ClassVersion(104)]
    public class GenericFlatOpposedProperties : FlatRoofBaseProperties, ICyDialogPageProvider
    {
        #region Constructor/Destructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public GenericFlatOpposedProperties() : this(typeof(BaseSolarArea), 0)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GenericFlatOpposedProperties(Type baseObjectType, int subType) : base(baseObjectType, subType)
        {
            profileFileH = profileFilesH[0];
            standFile = DefaultStandFile;
            base.objectFile = DefaultObjectFile;
            base.PeakPower = 250;

            modulesDisplayFilter = new ModulesDisplayFilter();

            // The models are loaded at construction, so width, height and fieldSize are ready
            // before first use if the files exist.
            RebuildModelData();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public GenericFlatOpposedProperties(GenericFlatOpposedProperties source)
          : base(source)
        {
            if (source == null)
                throw new BaseArgumentNullException("source");
            // The copy gets copies of the scene nodes, shares the display filter by reference, and
            // rebuilds model data on the copy.
            source.CopyPropertiesTo(this);
        }

        protected GenericFlatOpposedProperties(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            // A missing key in older data throws here. Fields after that key keep their
            // initialisers, and the error is only logged.
            try
            {
                profileFileH = info.GetString("profileFileH");
                standFile = info.GetString("standFile");
                standOnTheEnds = info.GetBoolean("standOnTheEnds");
                // The key is spelled "modulDistance". Stored files, the registry defaults and
                // GetObjectData all use this spelling, so it must not be renamed.
                moduleDistance = info.GetDouble("modulDistance");
                ridgeDistance = info.GetDouble("ridgeDistance");
                standDistance = info.GetDouble("standDistance");
                shadowDistAuto = info.GetBoolean("shadowDistAuto");
                moduleSlope = info.GetDouble("moduleSlope");
                // The orientation is read as a boxed Enum and cast. GetObjectData stores the field
                // directly, so both sides must keep the same enum type.
                moduleOrientation = (eModulOrientation)info.GetValue("moduleOrientation", typeof(Enum));

                // Clamp ids exist only from data version 103 and isOneTurn only from 104. Older
                // files keep the field defaults "1536", "2536" and true.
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
            catch (Exception exc)
            {
                Logging.Log(this, exc);
            }

        }

        #endregion Constructor/Destructor

        #region Methods

        /// <summary>
        /// Copies all information from this instance to the specified destination instance
        /// </summary>
        /// <param name="destination">The destionation instance which shall get the same data values
        /// as this instance</param>
        /// <exception cref="ArgumentNullException">Thrown if specified destination instance is null</exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
                throw new BaseArgumentNullException("destination");
            // Copying onto itself is skipped because CopyPropertiesTo would rebuild the model for
            // nothing.
            if (destination == this)
                return;

            GenericFlatOpposedProperties destinationProp = destination as GenericFlatOpposedProperties;
            if (destinationProp == null)
                throw new BaseArgumentException("Parameter has not type 'FlatSolarPanelProperties'.", "destination");

            base.CopyValuesTo(destinationProp);
            CopyPropertiesTo(destinationProp);
        }

        /// <summary>
        /// Initialisation with the settings from the registry
        /// </summary>
        /// <param name="eventArgs">Defaults event argument with undocumented misc values</param>
        /// <returns></returns>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
                return false;

            // ReadDefaults does not restore slope, orientation, clamp ids or isOneTurn;
            // WriteDefaults does not store them either.
            base.ReadDefaults(eventArgs);

            // The peak power default read here is 0.0, whereas the constructor sets 250.
            base.PeakPower = configCategory.GetValue("PeakPower", 0.0);

            profileFileH = configCategory.GetValue("profileFileH", profileFilesH[0]);

            standFile = configCategory.GetValue("standFile", DefaultStandFile);
            moduleDistance = configCategory.GetValue("modulDistance", moduleDistance);
            ridgeDistance = configCategory.GetValue("ridgeDistance", ridgeDistance);
            standDistance = configCategory.GetValue("standDistance", standDistance);
            standOnTheEnds = configCategory.GetValue("standOnTheEnds", true);
            shadowDistAuto = configCategory.GetValue("shadowDistAuto", true);
            return true;
        }

        /// <summary>
        /// Writes the defaults to the registry
        /// </summary>
        /// <param name="eventArgs">Defaults event argument with undocumented misc values</param>
        /// <returns>Success indicator</returns>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
                return false;

            base.WriteDefaults(eventArgs);

            configCategory.SetValue("PeakPower", PeakPower);
            configCategory.SetValue("profileFileH", profileFileH);
            configCategory.SetValue("standFile", standFile);
            configCategory.SetValue("modulDistance", moduleDistance);
            configCategory.SetValue("ridgeDistance", ridgeDistance);
            configCategory.SetValue("standDistance", standDistance);
            configCategory.SetValue("standOnTheEnds", standOnTheEnds);
            configCategory.SetValue("shadowDistAuto", shadowDistAuto);

            // The result reports whether the configuration was persisted. The values above are set
            // regardless.
            return configCategory.Configuration.PersistChanges();
        }

        /// <summary>
        /// Adds the dialog pages for the generic flat roof properties
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
                return false;

            GenericFlatOpposedPropertiesPage page = new GenericFlatOpposedPropertiesPage();
            page.SetDataReference(this);
            page.ListImage = Resources.Images.imgSolarPlant32;
            page.TreeImage = Resources.Images.imgSolarPlant16;
            page.Text = Strings.strGenericFlatRoofSingular;

            // The page goes under the parent node when one is given, otherwise at the container's
            // top level.
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(page);
            else
                args.PageContainer.PageNodes.Add(page);
            return true;
        }

        /// <summary>
        /// Copy this instance
        /// </summary>
        public override object Clone()
        {
            return new GenericFlatOpposedProperties(this);
        }

        /// <summary>
        /// Sets the serialization information for this instance
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // DataVersion is raised to the current format before the base class writes it, so
            // readers see 104 and expect every key below.
            DataVersion = DataFileVersion;
            base.GetObjectData(info, context);

            info.AddValue("profileFileH", profileFileH);
            info.AddValue("standFile", standFile);
            info.AddValue("standOnTheEnds", standOnTheEnds);
            info.AddValue("modulDistance", moduleDistance);
            info.AddValue("ridgeDistance", ridgeDistance);
            info.AddValue("standDistance", standDistance);
            info.AddValue("shadowDistAuto", shadowDistAuto);
            info.AddValue("moduleSlope", moduleSlope);
            info.AddValue("moduleOrientation", moduleOrientation);
            // End clamps are stored under "clampId", not "endClampId". The constructor reads the
            // same key.
            info.AddValue("clampId", endClampId);
            info.AddValue("midClampId", midClampId);
            info.AddValue("isOneTurn", isOneTurn);
        }

        /// <summary>
        /// Loads everything again and refresh references
        /// </summary>
        public override void InitRebuild()
        {
        }

        /// <summary>
        /// Type of the elements that should follow army baseline
        /// </summary>
        public override Type RowElementType
        {
            get { return typeof(GenericFlatOpposedElement); }
        }

        /// <summary>
        /// Calculates Height projection according to moduleSlope angle
        /// </summary>
        public override Double ModulProjectionHeight
        {
            get
            {
                // The module is not loaded - do load it
                if (moduleNode == null)
                    RebuildModelData();

                // The slope is stored in degrees and converted to radians. Example: height 1.6 at
                // 10° gives 1.6 * sin(10°) ≈ 0.28.
                return moduleOrientation == eModulOrientation.horizontal
                    ? this.width * Math.Sin(this.moduleSlope * Math.PI / 180)
                    : this.height * Math.Sin(this.moduleSlope * Math.PI / 180);
            }
        }

        /// <summary>
        /// Size of the field of stands
        /// </summary>
        public override Vector2 FieldSize
        {
            get
            {
                // A null fieldSize here means neither the constructor nor a rebuild has run.
                // InitRows then gives a zero vector and does not compute the size.
                if (fieldSize == null)
                    InitRows();
                return fieldSize;
            }
        }

        /// <summary>
        /// Type of the generic solar panel
        /// </summary>
        public string TypeName
        {
            get { return Strings.strModule1; }
        }


        /// <summary>
        /// The 3d-File of the solar panel
        /// </summary>
        public string ModuleFile
        {
            get { return this.ObjectFile; }
        }

        /// <summary>
        /// The 3d-File of stand
        /// </summary>
        public string StandFile
        {
            get { return standFile; }
            set { standFile = value; }
        }


        /// <summary>
        /// Creates the orientation of the mounting profile in relation to the main axis
        /// depending on the given direction (see #gProfileOrientationH etc)
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public string GetProfileFile(eProfileMountingType direction)
        {
            if (direction == eProfileMountingType.horizontal)
                return ProfileFileH;
            // Only horizontal mounting has a profile; every other direction gives null.
            return null;
        }

        /// <summary>
        /// A problem with vertical data file path reference mismatch occurred.
        /// Reconstruct all memeber references and rebuild all path references
        /// </summary>
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            this.RebuildModelData();
        }

        /// <summary>
        /// On true the stands will be placed on the ends sides of module
        /// </summary>
        public bool StandOnTheEnds
        {
            get { return standOnTheEnds; }
            set { standOnTheEnds = value; }
        }

        /// <summary>
        /// Solar panel placement distance
        /// </summary>
        public double ModuleDistance
        {
            get { return moduleDistance; }
            set { moduleDistance = value; }
        }

        /// <summary>
        /// Stand placement distance
        /// </summary>
        public double StandDistance
        {
            get { return standDistance; }
            set { standDistance = value; }
        }

        /// <summary>
        /// Shadow distance auto
        /// </summary>
        public Boolean ShadowDistAuto
        {
            set { shadowDistAuto = value; }
            get { return shadowDistAuto; }
        }

        /// <summary>
        /// Profile 1 is horizontal. Returns absolut path.
        /// </summary>
        public string ProfileFileH
        {
            get
            {
                // The field stores a relative path, and the getter resolves it against the profile
                // category's default paths.
                if ((!string.IsNullOrEmpty(profileFileH)))
                    return GenericFlatOpposedProperties.GetAbsoluteVerPath(profileFileH);
                return String.Empty;
            }
            set
            {
                // Null or empty is stored as is. The getter then returns an empty string and the
                // rebuild uses the default profile.
                if (string.IsNullOrEmpty(value))
                {
                    profileFileH = value;
                    return;
                }
                // A path that cannot be made relative, for example a file that does not exist,
                // leaves the old value in place instead of storing null.
                string path = GetRelativeVerPath(value);
                if (!string.IsNullOrEmpty(path))
                    profileFileH = path;
            }
        }

        /// <summary>
        /// Display Filter pro Modul
        /// </summary>
        public ModulesDisplayFilter ModulesDisplayFilter
        {
            get { return modulesDisplayFilter; }
            set { modulesDisplayFilter = value; }
        }

        /// <summary>
        /// Distance between arras
        /// </summary>
        public double RidgeDistance
        {
            get { return ridgeDistance; }
            set { ridgeDistance = value; }
        }

        #endregion Methods

        #region Members

        #region Private Members


        internal void InitRows()
        {
            if (fieldSize == null)
                fieldSize = new Vector2();

        }

        internal static string GetRelativeVerPath(string absPath)
        {
            if (string.IsNullOrEmpty(absPath))
                return null;

            // The profile's path is already relative, nothing to do
            if (PathListItem.IsRelativePath(absPath))
                return absPath;

            string relativePath = null;
            // The profile's path is absolute - do make relative and return
            if (File.Exists(absPath))
            {
                // Check against IOCategory for mounting profiles
                IFileTypeCategory ioCat = IOManager.IOCategories[AECCategoryType.Plugin_Solarplant_FlatProfile];
                if (ioCat != null)
                    relativePath = ioCat.DefaultPaths.GetRelativePath(absPath) ?? absPath;
                else
                    relativePath = absPath;
            }

            return relativePath;
        }

        internal static string GetAbsoluteVerPath(string relPath)
        {
            IFileTypeCategory ioCat = IOManager.IOCategories[AECCategoryType.Plugin_Solarplant_FlatProfile];
            // Without the category the path passes through unresolved.
            return (ioCat != null) ? ioCat.DefaultPaths.GetAbsolutePath(relPath) : relPath;
        }

        /// <summary>
        /// Create a solid of the mounting profile, 'height' and 'tiltAngle' are both in radian
        /// The profile height is horizontal (passed axis.p1 and axis.p2 form the height)
        /// Returns solid, else null.
        /// </summary>
        /// <param name="axis">The vector between the two module ends</param>
        /// <param name="slope">Slope angle in radians</param>
        /// <returns></returns>
        public Solid CreateProfileSolid(Line3 axis, double slope)
        {
            // A null or near-zero-length axis returns null because a sweep along it would give no
            // solid.
            if (axis == null || Util.NearZero(axis.Length))
                return null;
            if (profileH == null)
                return null;
            Poly3 poly = profileH.GetPoly3(true);

            // rotate around x-axis
            Matrix4 m = Matrix4.RotationY(0.0f, -1.0f) * Matrix4.RotationX(Math.Cos(slope), Math.Sin(slope)) * Matrix4.Translation(axis.p1);
            poly.Transform(m);

            poly.Closed = true;

            Solid solid = new Solid();
            // The sweep runs from p1 to p2, so the solid's length is the axis length and its
            // cross-section is the tilted profile.
            solid.Sweep(poly, axis.p2 - axis.p1);
            return solid;
        }

        // Creates this instance
        internal void RebuildModelData()
        {
            // The outer catch only logs. Callers get no error and may see partly updated sizes.
            try
            {
                this.InitRows();

                IFileTypeCategory prCategory =
                    IOManager.IOCategories[AECCategoryType.Plugin_Solarplant_FlatProfile];

                // Without the profile category or loader the method returns early. Profile, stand
                // and module sizes then keep their previous values, although fieldSize already
                // exists.
                if (prCategory == null || prCategory.IORegister == null)
                    return;

                // The loader is found by the ".profile" extension; the file name itself only
                // serves the lookup.
                ProfileLoader profLoader =
                  prCategory.IORegister.FindLoaderByExtension("test.profile") as ProfileLoader;

                if (profLoader == null)
                    return;

                // load shapeH
                string profilefile = ProfileFileH;
                // A missing or unset profile falls back to a 0.04 x 0.06 rectangle, so profileH is
                // set whenever a profile loader exists.
                if (string.IsNullOrEmpty(profilefile) || !File.Exists(profilefile))
                {
                    // take default profile
                    profileH = new Profile2(Poly2.CreateShapeRectangular(DEFAULT_PROFILE_HEIGHT, DEFAULT_PROFILE_WIDTH));
                }
                else
                {
                    profileH = profLoader.Load(profilefile) as Profile2;
                }

                // profileHeight is reset before loading, so a failed load reads as zero height.
                // profileWidthH is not reset and keeps its old value.
                profileHeight = 0.0;
                if (profileH != null)
                {
                    // caclulate profile bounding box
                    profileHeight = profileH.GetBBox().Height;
                    profileWidthH = profileH.GetBBox().Width;
                }

                // calculate stand bounding box
                try
                {
                    String s = Path.Combine(Brivelin.PlugIns.SolarPlants.SolarPlants.dataPath, Brivelin.PlugIns.SolarPlants.SolarPlants.FlatRoofAreaIndexOppositeKey);
                    s = Path.Combine(s, standFile);

                    // The stand file path is static and shared with GenericFlatOpposedElement. The
                    // model is reloaded only when that shared path differs or no node is held, so
                    // instances with the same file reuse one load.
                    if (string.Compare(GenericFlatOpposedElement.standFile, s, StringComparison.OrdinalIgnoreCase) != 0 || standNode == null)
                    {
                        if (File.Exists(s))
                        {
                            // do not wait so long, dispose first
                            if (standNode != null)
                                SceneManager.DisposeSceneNode(standNode);
                            standNode = SceneManager.LoadSceneNode(s);
                            standNode.HardCenterObject();

                            GenericFlatOpposedElement.standFile = s;
                        }
                    }
                }
                catch
                {
                    standFile = null;
                    GenericFlatOpposedElement.standFile = "";
                }

                try
                {
                    // get module width
                    if (ObjectFile == null)
                    {
                        string archiv = Path.Combine(Path.GetDirectoryName(objectFile), "Archiv");
                        this.ObjectFile = Path.Combine(archiv, Path.GetFileName(objectFile));
                    }

                    String s = this.ObjectFile;

                    // The module uses the same shared-path check as the stand. A reload also
                    // resets the static draw priority for all elements.
                    if (string.Compare(GenericFlatOpposedElement.g_objectFile, s, StringComparison.OrdinalIgnoreCase) != 0 || moduleNode == null)
                    {
                        if (File.Exists(s))
                        {
                            // do not wait so long, dispose first
                            if (moduleNode != null)
                                SceneManager.DisposeSceneNode(moduleNode);
                            moduleNode = SceneManager.LoadSceneNode(s);
                            moduleNode.HardCenterObject();
                            GenericFlatOpposedElement.standLine = SolarPlants.LoadModelObject(moduleNode);
                            GenericFlatOpposedElement.g_objectFile = s;
                        }
                    }

                    if (moduleNode != null)
                    {
                        Vector3 size = moduleNode.GetWorldExtends();

                        if (size != null)
                        {
                            // An infinite extent is handled by disposing the node, loading it once
                            // more from the same file and measuring again. No further retry is
                            // made.
                            if (Double.IsInfinity(size.x))
                            {
                                SceneManager.DisposeSceneNode(moduleNode);
                                moduleNode = SceneManager.LoadSceneNode(s);
                                moduleNode.HardCenterObject();
                                GenericFlatOpposedElement.standLine = SolarPlants.LoadModelObject(moduleNode);
                                GenericFlatOpposedElement.g_objectFile = s;
                                size = moduleNode.GetWorldExtends();
                            }
                            width = size.x;
                            height = size.y;
                            depth = size.z;
                        }

                        // In horizontal orientation the module's x extent runs down the slope and
                        // its y extent lies along the row; vertical swaps the two.
                        // ModulProjectionHeight follows the same split.
                        if (moduleOrientation == eModulOrientation.horizontal)
                        {
                            fieldSize.x = height;
                            // Two back-to-back rows share one field, so the sloped depth counts
                            // twice. Example: a 1.0 m side at 10° gives 1.0 * cos(10°) * 2 ≈ 1.97
                            // m, then ridgeDistance is added.
                            fieldSize.y = width * Math.Cos(moduleSlope * Math.PI / 180) * 2;
                        }
                        else
                        {
                            fieldSize.x = width;
                            fieldSize.y = height * Math.Cos(moduleSlope * Math.PI / 180) * 2;
                        }
                        // The gap between modules widens each field cell along the row, and the
                        // ridge gap widens it across the row pair.
                        fieldSize.x += moduleDistance;
                        fieldSize.y += ridgeDistance;

                        // Only in vertical orientation with stands on the ends does standDistance
                        // follow the field width. This overwrites a user-set value on every
                        // rebuild.
                        if (moduleOrientation == eModulOrientation.vertical)
                        {
                            if (standOnTheEnds)
                            {
                                standDistance = fieldSize.x;
                            }
                        }
                    }
                }
                catch
                {
                    GenericFlatOpposedElement.g_objectFile = "";
                }
            }
            catch (System.Exception exc)
            {
                Brivelin.CyUtil.Logging.Log(null, "Invalid setup - module object data not found!", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// Copies the properties from the current instance to the specified instance
        /// </summary>
        /// <param name="destination">The destination instance that shall get the values
        /// from the current instance</param>
        private void CopyPropertiesTo(GenericFlatOpposedProperties destination)
        {
            destination.profileFileH = this.profileFileH;
            destination.standFile = this.standFile;
            // The scene nodes are cloned, because a rebuild disposes the node it replaces; the
            // display filter is shared.
            destination.standNode = this.standNode?.Clone();
            destination.moduleNode = this.moduleNode?.Clone();
            destination.moduleDistance = this.moduleDistance;
            destination.ridgeDistance = this.ridgeDistance;
            destination.standDistance = this.standDistance;
            destination.standOnTheEnds = this.standOnTheEnds;
            destination.shadowDistAuto = this.shadowDistAuto;
            destination.endClampId = this.endClampId;
            destination.midClampId = this.midClampId;
            destination.modulesDisplayFilter = this.modulesDisplayFilter;
            destination.isOneTurn = this.isOneTurn;
            destination.moduleOrientation = this.moduleOrientation;
            destination.moduleSlope = this.moduleSlope;
            // The destination is rebuilt so its sizes and field size match the copied file paths,
            // slope and orientation.
            destination.RebuildModelData();
        }

        #endregion Private Members

        #region Protected Members

        #endregion Protected Members

        internal static readonly string DefaultStandFile = "Stand.cyg";
        internal static readonly string DefaultObjectFile = @"*\Flat\Solar_vertikal\SV-235-2.cyg";
        internal static readonly string[] profileFilesH =
        {
            @"*\GenericSolar\FlatRoof.profile",
        };
        private const int DataFileVersion = 104;
        private const double DEFAULT_PROFILE_HEIGHT = 0.04;
        private const double DEFAULT_PROFILE_WIDTH = 0.06;
        private string profileFileH, standFile;
        private bool standOnTheEnds;
        private double profileHeight, profileWidthH;
        private Profile2 profileH;
        private double moduleDistance = 0.05;
        private double ridgeDistance;
        private double standDistance = 1.02;
        private ISceneNode standNode;
        private Vector2 fieldSize;
        private Double standLengthY = 1;
        private ISceneNode moduleNode;
        private eModulOrientation moduleOrientation;
        private Boolean shadowDistAuto = true;
        private string endClampId = "1536";
        private string midClampId = "2536";
        private ModulesDisplayFilter modulesDisplayFilter;
        private double moduleSlope = 10;

        /// <summary>
        /// Clamp type at the end side of the module rows for mounting.
        /// </summary>
        public string EndClampId { get { return endClampId; } set { endClampId = value; } }

        /// <summary>
        /// Clamp type at the middle of the module rows for mounting.
        /// </summary>
        public string MidClampId { get { return midClampId; } set { midClampId = value; } }

        /// <summary>
        /// The profile's height
        /// </summary>
        public double ProfileHeightH
        {
            get { return profileHeight; }
        }


        /// <summary>
        /// The profile's width
        /// </summary>
        public double ProfileWidthH
        {
            get { return profileWidthH; }
        }

        /// <summary>
        /// The stand node
        /// </summary>
        public ISceneNode NodeStand
        {
            get { return standNode; }
            set { standNode = value; }
        }


        /// <summary>
        /// Vertical size of base frame
        /// </summary>
        public double StandLengthY
        {
            get
            {
                return standLengthY;
            }
        }

        /// <summary>
        /// The panel node
        /// </summary>
        public ISceneNode SolarModule
        {
            get { return moduleNode; }
            set { moduleNode = value; }
        }

        /// <summary>
        /// Slope angle for panel
        /// </summary>
        public double ModuleSlope
        {
            get { return moduleSlope; }
            set { moduleSlope = value; }
        }

        /// <summary>
        /// Distance between Axis beams
        /// </summary>
        public double AxisDistance
        {
            get { return axisDist; }
        }
        private double axisDist = 0.85;

        /// <summary>
        /// modules orientation to azimuth of the flat roof
        /// </summary>
        internal eModulOrientation ModuleOrientation
        {
            get { return moduleOrientation; }
            set { moduleOrientation = value; }
        }
        private bool isOneTurn = true;

        #endregion Members
    }
}
