using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Drawing;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyGUI.Resources;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>
    /// This class holds and manages the information about how to draw lines.
    /// Dependent from the LineStyle, the pen width, the line color or the filling
    /// is used to draw the line.
    /// </summary>
    [Serializable]
    [ClassVersion(10)]
    public class LineProperties : CyDialogData, ICyDialogDefaultsProvider, IAutoAssignable
    {
        /// <summary>
        /// Holds the predefined and user defined line data
        /// </summary>
        private static List<LineData> userLines;
        /// <summary>
        /// Holds the line style of this object
        /// </summary>
        private LineStyle lineStyle;
        /// <summary>
        /// Holds the pen style of this object
        /// </summary>
        private PenStyle penStyle;
        /// <summary>
        /// Holds the line color of this object
        /// </summary>
        private Color lineColor;
        /// <summary>
        /// Holds the line width (mm) of this object.
        /// </summary>
        private float width;
        /// <summary>
        /// Holds the filling of this object
        /// </summary>
        private FillProperties fillProperties;
        /// <summary>
        /// Hold the last created pen
        /// </summary>
        [NonSerialized]
        private Pen lastCreatedPen;
        /// <summary>
        /// Whether the object has been disposed
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Holds the actual line data that describes the look of the selected line style
        /// </summary>
        private LineData userPenstyle;
        /// <summary>
        /// Indicator for overriding the ViewModell line properties by line data properties loaded from MetaModel symbol library 
        /// </summary>
        private bool useSymbol;
        /// <summary>
        /// Current data version
        /// </summary>
        private const int CurrentDataVersion = 10;
        /// <summary>
        /// Gets the predefined and user defined line pen-styles.
        /// </summary>
        public static List<LineData> UserLines
        {
            get { return userLines; }
        }
        /// <summary>
        /// Constant for minmum line width
        /// </summary>
        public const float MinPenWidth = .01f;
        /// <summary>
        /// Line properties indicating no line output.
        /// </summary>
        public static readonly LineProperties Empty = new LineProperties(LineStyle.Empty);
        /// <summary>
        /// Default line properties with line width 0.25 mm.
        /// </summary>
        public static readonly LineProperties Default = new LineProperties();

        /// <summary>
        /// Constructs a default LineProperties object with line style Solid, line color Black and line width 0.25 mm.
        /// </summary>
        public LineProperties()
            : this(LineStyle.Solid, .25f, Color.Black)
        {
        }

        /// <summary>
        /// Constructs a LineProperties object with a given line style and the default line width of 0.25 mm and line color Black.
        /// </summary>
        /// <param name="lineStyle"></param>
        public LineProperties(LineStyle lineStyle)
            : this(lineStyle, .25f, Color.Black)
        {
        }

        /// <summary>
        /// Constructs a LineProperties object with solid line style and a given line width and color.
        /// </summary>
        /// <param name="lineWidth"></param>
        /// <param name="lineColor"></param>
        public LineProperties(float lineWidth, Color lineColor)
            : this(LineStyle.Solid, lineWidth, lineColor)
        {
        }

        private System.Drawing.Drawing2D.LineCap endCap = System.Drawing.Drawing2D.LineCap.Round;

        /// <summary>
        /// Constructs a LineProperties object with all given attributes.
        /// </summary>
        /// <param name="lineStyle"></param>
        /// <param name="lineWidth"></param>
        /// <param name="lineColor"></param>
        public LineProperties(LineStyle lineStyle, float lineWidth, Color lineColor)
        {
            this.lineStyle = lineStyle;
            this.penStyle = PenStyle.Solid;
            this.lineColor = lineColor;
            this.width = lineWidth;
            this.fillProperties = null;
        }

        /// <summary>
        /// Constructs a LineProperties object which is a copy of another LineProperties object
        /// </summary>
        /// <param name="lineProps"></param>
        /// <exception cref="BaseArgumentNullException">Thrown, when lineProps is null</exception>
        public LineProperties(LineProperties lineProps) : base(lineProps)
        {
            if (lineProps == null)
            {
                throw new BaseArgumentNullException("lineProps");
            }
            lineProps.CopyLineValuesTo(this);
        }

        /// <summary>
        /// Deserialization constructor, used for serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected LineProperties(SerializationInfo info, StreamingContext context)
        {
            // Fields are read by name in any order, so a stream written by an older version that
            // lacks a field leaves that field at its default. Any read error ends reading silently
            // and keeps the fields read so far.
            try
            {
                SerializationInfoEnumerator enumerator = info.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    switch (enumerator.Name)
                    {
                        case "LineStyle":
                            this.lineStyle = (LineStyle)info.GetValue("LineStyle", typeof(LineStyle));
                            break;
                        case "PenStyle":
                            this.penStyle = (PenStyle)info.GetValue("PenStyle", typeof(PenStyle));
                            break;
                        case "LineColor":
                            this.lineColor = (Color)info.GetValue("LineColor", typeof(Color));
                            break;
                        case "Width":
                            this.width = (float)info.GetValue("Width", typeof(float));
                            break;
                        case "FillProperties":
                            this.fillProperties = (FillProperties)info.GetValue("FillProperties", typeof(FillProperties));
                            break;
                        case "userPenstyle":
                            // A dash pattern that cannot be read leaves the pattern null instead
                            // of failing the whole object.
                            try
                            {
                                userPenstyle = info.GetValue("userPenstyle", typeof(LineData)) as LineData;
                            }
                            catch
                            {
                            }
                            break;
                        case "useSymbol":
                            this.useSymbol = info.GetBoolean("useSymbol");
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
            // A deserialized dash pattern is matched against the loaded user lines by LineGuid and
            // takes its current values from there. If the pattern is no longer in the list, it is
            // dropped and the pen style falls back to Solid. LoadUserTypes must already have run,
            // or UserLines is null and the loop throws outside the try block.
            if (userPenstyle != null)
            {
                bool found=false;
                foreach (LineData line in LineProperties.UserLines)
                {
                    if (line.LineGuid == this.userPenstyle.LineGuid)
                    {
                        this.userPenstyle.CopyValuesFrom(line); 
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    this.userPenstyle = null;
                    this.penStyle = PenStyle.Solid;
                }
            }
        }

        #region Properties
        /// <summary>
        /// Gets or sets the LineStyle of this line, expressed by one of the values of LineStyle.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strLineStyle", AssignablePropertyType.Export | AssignablePropertyType.Import)]
        public LineStyle LineStyle
        {
            get { return this.lineStyle; }
            set
            {
                this.lineStyle = value;
                // Switching to Filled creates a fill at once, so the Filled branches of pen
                // creation, Equals and GetHashCode have fill data to use.
                if (this.lineStyle == LineStyle.Filled && this.fillProperties == null)
                {
                    this.fillProperties = new FillProperties();
                }
            }
        }

        /// <summary>
        /// Gets or sets the PenStyle of this line, expressed by one of the values of PenStyle.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strPenStyle", AssignablePropertyType.Export | AssignablePropertyType.Import)]
        public PenStyle PenStyle
        {
            get { return this.penStyle; }
            set
            {
                this.penStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the line color of this object.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strColor", AssignablePropertyType.Export | AssignablePropertyType.Import)]
        public Color LineColor
        {
            get { return this.lineColor; }
            set { this.lineColor = value; }
        }

        /// <summary>
        /// Gets or sets the line width (mm) of this line.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strLineWidth", AssignablePropertyType.Export | AssignablePropertyType.Import)]
        public float Width
        {
            get { return this.width; }
            set
            {
                this.width = value;
                // Widths under 0.01 mm, including zero and negative values, are stored as 0.01 mm.
                // The constructors and deserialization do not apply this limit.
                if (this.width < MinPenWidth)
                {
                    this.width = MinPenWidth;
                }
            }
        }

        /// <summary>
        /// Gets or sets the line fill properties.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strFillProperties", default(AssignablePropertyType))]
        public FillProperties FillProperties
        {
            get { return this.fillProperties; }
            set
            {
                // Setting null disposes the owned fill. A non-null value is copied, never stored
                // by reference, so this object always owns its fill.
                if (value == null)
                {
                    if (this.fillProperties != null)
                    {
                        this.fillProperties.Dispose();
                        this.fillProperties = null;
                    }
                }
                else if (this.fillProperties != null)
                {
                    this.fillProperties.CopyValuesFrom(value);
                }
                else
                {
                    this.fillProperties = new FillProperties(value);
                }
            }
        }

        /// <summary>
        /// (Read only) Gets the last created pen
        /// </summary>
        public Pen LastCreatedPen
        {
            get { return this.lastCreatedPen; }
        }

        /// <summary>
        /// Gets or sets a indicator for overriding the ViewModell line properties by line data properties loaded from MetaModel symbol library
        /// </summary>
        public bool UseSymbol
        {
            get { return this.useSymbol;  }
            set{  this.useSymbol = value; }
        }

        #endregion
        #region Management
        /// <summary>
        /// Creates a pen to draw lines corresponding to the attributes of this object.
        /// </summary>
        /// <param name="graphics"></param>
        /// <returns></returns>
        /// <exception cref="BaseArgumentNullException">Thrown, when graphics is null</exception>
        public Pen CreatePen(System.Drawing.Graphics graphics)
        {
            if (graphics == null)
            {
                throw new BaseArgumentNullException("graphics");
            }
            float penWidth = this.ToDeviceWidth(graphics);
            Pen pen = this.MakePen(penWidth);
            // Every created pen is kept as LastCreatedPen; for Empty that is null.
            this.lastCreatedPen = pen;
            return pen;
        }

        /// <summary>
        /// Creates a pen to draw lines as given color with a width of 0 corresponding to device unit modus.
        /// </summary>
        /// <param name="curLineColor"></param>
        /// <returns></returns>
        public Pen CreateHairlinePen(Color curLineColor)
        {
            // A width of 0 makes GDI+ draw a one-pixel line whatever the page unit or transform.
            Pen pen = this.MakePen(0F, curLineColor);
            this.lastCreatedPen = pen;
            return pen;
        }

        /// <summary>
        /// Gets a pen to draw lines corresponding to the attributes of this object.
        /// </summary>
        /// <param name="graphics"></param>
        /// <returns></returns>
        /// <exception cref="BaseArgumentNullException">Thrown, when graphics is null</exception>
        public Pen GetPen(System.Drawing.Graphics graphics)
        {
            if (graphics == null)
            {
                throw new BaseArgumentNullException("graphics");
            }
            float penWidth = this.ToDeviceWidth(graphics);
            Pen pen = this.MakePen(penWidth);
            this.lastCreatedPen = pen;
            return pen;
        }

        /// <summary>
        /// Gets a pen with the given line width and color to paint lines according to line style and filling style of this object.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="curLineWidth"></param>
        /// <param name="curLineColor"></param>
        /// <returns></returns>
        /// <exception cref="BaseArgumentNullException">Thrown, when graphics is null</exception>
        public Pen GetPen(System.Drawing.Graphics graphics, float curLineWidth, Color curLineColor)
        {
            if (graphics == null)
            {
                throw new BaseArgumentNullException("graphics");
            }
            float penWidth = ToDeviceWidth(graphics, curLineWidth);
            Pen pen = this.MakePen(penWidth, curLineColor);
            this.lastCreatedPen = pen;
            return pen;
        }
        /// <summary>
        /// Sets the dash pattern of the pen corresponding to the userPenstyle Data attribute.
        /// </summary>
        /// <param name="pen"></param>
        public void SetPenStyle(Pen pen)
        {
            if (pen == null)
            {
                return;
            }
            // The user dash pattern is used only when it has at least two entries; otherwise the
            // pen gets the dash style of PenStyle. A pattern marked FixedLength leaves the pen's
            // dash style unchanged.
            if ((userPenstyle == null) || (userPenstyle.UserLinePattern == null) || (userPenstyle.UserLinePattern.Length<2))
            {
                switch (this.PenStyle)
                {
                    case PenStyle.Solid:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    case PenStyle.Dash:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case PenStyle.Dot:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case PenStyle.DashDot:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case PenStyle.DashDotDot:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                    default:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                }
            }
            else if ((userPenstyle != null) && (!userPenstyle.FixedLength))
            {
                // A GDI+ dash pattern is given in multiples of the pen width, so the dashes scale
                // with the line width.
                pen.DashPattern = userPenstyle.UserLinePattern; 
            }
        }
        public static void LoadUserTypes()
        {
            // The predefined types load first, then the user types, so predefined entries come
            // first in UserLines. A missing file adds no entries.
            userLines = new List<LineData>();
            LoadTypesFromFile(System.IO.Path.Combine(GlobalConfig.AppCulturePath, Strings.filLineTypes), true);
            LoadTypesFromFile(System.IO.Path.Combine(GlobalConfig.GetLocalStoragePath(CyConfigStorageType.AppCultureConfigFile, true), Strings.filUserLineTypes), false);
        }
        public static void LoadTypesFromFile(string fileName, bool preDefinedLines)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            // Each sub-category of the first top-level category describes one line type.
            CyConfigCategory root = new CyConfig(fileName).Categories[0];
            for (int i = 0; i < root.Categories.Count; i++)
            {
                LineData lineData = new LineData(root.Categories[i], preDefinedLines);
                userLines.Add(lineData);
            }
        }

        /// <summary>
        /// Writes the static defined line pen-styles from resource file and the user defined line pen-styles.
        /// </summary>
        public static void WriteUserTypes(bool preDefinedLines)
        {
            string configPath = preDefinedLines ? GlobalConfig.AppCulturePath : GlobalConfig.GetLocalStoragePath(CyConfigStorageType.AppCultureConfigFile, true);
            configPath = Path.Combine(configPath, preDefinedLines? Strings.filLineTypes : Strings.filUserLineTypes);
            FileInfo file=new FileInfo(configPath);
            // Only the predefined file is checked for read-only; the user file is written without
            // this check.
            if (preDefinedLines && file.IsReadOnly)
            {
                // Access denied by Microsofft Operating System
                string s = String.Format(Strings.strNoWriteAccess, configPath);
                Logging.Log("LineProperties", s, LoggingType.Error);
                MessageBox.Show(s);
                return;
            }
            CyConfig config;
            if (!file.Exists)
            {
                // A new file is created with a single LineTypes category to hold the entries.
                config = new CyConfig(new CyConfigBase("UserLineTypes"));
                config.Path = configPath;
                config.ToXml();
                config.Configuration.Categories.Add(new CyConfigCategory("LineTypes"));
            }
            else
            {
                config = new CyConfig(configPath);
            }
                CyConfigCategory root = config.Categories[0];
                // The category is rebuilt from UserLines, keeping only entries whose IsPreDefined
                // matches the file being written.
                root.Categories.Clear();
                for (int i = 0; i < LineProperties.userLines.Count; i++)
                {
                    if (LineProperties.userLines[i].IsPreDefined == preDefinedLines)
                    {
                        LineProperties.userLines[i].Write(root);
                    }
                }
            config.PersistChanges();
        }
        public static void AddUserLinePen(LineData lineData)
        {
            LineProperties.userLines.Add(lineData);
            LineProperties.WriteUserTypes(false);
        }
        public static void RemoveUserLinePen(int index)
        {
            // An index at or past the end is ignored; a negative index throws from RemoveAt.
            if (index >= userLines.Count)
            {
                return;
            }
            LineProperties.userLines.RemoveAt(index);
            LineProperties.WriteUserTypes(false);
        }
        #endregion
        #region Comparison
        public static bool operator ==(LineProperties lineProps1, LineProperties lineProps2)
        {
            if ((object)lineProps1 == (object)lineProps2)
            {
                return true;
            }
            if ((object)lineProps1 == null || (object)lineProps2 == null)
            {
                return false;
            }
            return lineProps1.Equals(lineProps2);
        }

        public static bool operator !=(LineProperties lineProps1, LineProperties lineProps2)
        {
            return !(lineProps1 == lineProps2);
        }

        public override bool Equals(object obj)
        {
            LineProperties lineProp = obj as LineProperties;
            if (lineProp != null)
            {
                if (lineStyle != lineProp.lineStyle)
                {
                    return false;
                }
                // Two objects differ if only one has a user dash pattern, or if both have one with
                // different LineGuid values. Pattern contents are not compared.
                if ((userPenstyle != null && lineProp.userPenstyle == null) || (userPenstyle == null && lineProp.userPenstyle != null))
                {
                    return false;
                }
                if(userPenstyle != null && lineProp.userPenstyle != null && userPenstyle.LineGuid != lineProp.userPenstyle.LineGuid)
                {
                    return false;
                }
                // Which fields count depends on the line style: Empty compares no further fields,
                // Solid compares width, colour and pen style, and Filled compares width, pen style
                // and fill but not colour. EndCap and UseSymbol never take part.
                switch (lineProp.lineStyle)
                {
                    case LineStyle.Empty:
                        return true;

                    case LineStyle.Solid:
                        // Widths are compared with NearEqual, so float rounding after unit
                        // conversion or deserialization does not make equal widths differ.
                        return Util.NearEqual(width, lineProp.width) &&
                            lineColor == lineProp.lineColor &&
                            penStyle == lineProp.penStyle;

                    case LineStyle.Filled:
                        return Util.NearEqual(width, lineProp.width) &&
                            penStyle == lineProp.penStyle &&
                            fillProperties == lineProp.fillProperties;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            switch (this.LineStyle)
            {
                case LineStyle.Empty:
                    return this.LineStyle.GetHashCode();

                case LineStyle.Solid:
                    // Width is left out of the hash for Solid because Equals compares it only
                    // approximately; nearly equal widths must still give equal hashes.
                    return this.LineStyle.GetHashCode() ^
                        this.LineColor.GetHashCode() ^
                        this.PenStyle.GetHashCode();

                case LineStyle.Filled:
                    return this.LineStyle.GetHashCode() ^
                        this.Width.GetHashCode() ^
                        this.PenStyle.GetHashCode() ^
                        (this.FillProperties != null ? this.FillProperties.GetHashCode() : 0);
            }
            return this.LineStyle.GetHashCode();
        }
        #endregion

        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strLineProperties"); }
        }

        public System.Drawing.Drawing2D.LineCap EndCap
        {
            get
            {
                return this.endCap;
            }
            set
            {
                this.endCap = value;
            }
        }
        /// <summary>
        /// Gets or sets a pattern of the pen. 
        /// </summary>
        public LineData UserPenstyle
        {
            get { return userPenstyle; }
            set { userPenstyle=value; }
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }
            if (ReferenceEquals(destination, this))
            {
                return;
            }
            LineProperties destinationLineProps = destination as LineProperties;
            if (destinationLineProps == null)
            {
                throw new BaseArgumentException("Parameter has not type 'LineProperties'.", "destination");
            }
            this.CopyLineValuesTo(destinationLineProps);
        }

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (GlobalConfig.IsEmbeddedCategory(category, this))
            {
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            }
            if (category == null)
            {
                return false;
            }
            CyConfigOption option = category.Options["LineStyle"];
            if ((option != null) && (option.Value != null))
            {
                this.lineStyle = (LineStyle)option.Value;
            }
            else
            {
                this.lineStyle = LineStyle.Solid;
            }
            option = category.Options["PenStyle"];
            if ((option != null) && (option.Value != null))
            {
                this.penStyle = (PenStyle)option.Value;
            }
            else
            {
                this.penStyle = PenStyle.Solid;
            }
            option = category.Options["LineColor"];
            if ((option != null) && (option.Value != null))
            {
                this.lineColor = (Color)option.Value;
            }
            else
            {
                this.lineColor = Color.Black;
            }
            option = category.Options["Width"];
            if ((option != null) && (option.Value != null))
            {
                this.width = (float)option.Value;
            }
            else
            {
                this.width = .25f;
            }
            if (this.lineStyle == LineStyle.Filled)
            {
                if (this.fillProperties == null)
                {
                    this.fillProperties = new FillProperties();
                }
                // The fill reads its defaults from this object's category with no prefix; the
                // caller's category and prefix index are restored afterwards so later readers see
                // the arguments unchanged.
                CyConfigCategory cachePrevCat = eventArgs.ConfigCategory;
                int previousPrefixIndex = eventArgs.PrefixIndex;
                eventArgs.ConfigCategory = category;
                eventArgs.PrefixIndex = -1;
                this.fillProperties.ReadDefaults(eventArgs);
                eventArgs.ConfigCategory = cachePrevCat;
                eventArgs.PrefixIndex = previousPrefixIndex;
            }
            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (GlobalConfig.IsEmbeddedCategory(category, this))
            {
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            }
            if (category == null)
            {
                return false;
            }
            CyConfigOption option = category.Options["LineStyle", true];
            if (option != null)
            {
                option.Value = this.lineStyle;
            }
            option = category.Options["PenStyle", true];
            if (option != null)
            {
                option.Value = this.penStyle;
            }
            option = category.Options["LineColor", true];
            if (option != null)
            {
                option.Value = this.lineColor;
            }
            option = category.Options["Width", true];
            if (option != null)
            {
                option.Value = this.width;
            }
            if (this.lineStyle == LineStyle.Filled)
            {
                if (this.fillProperties == null)
                {
                    this.fillProperties = new FillProperties();
                }
                // Same save and restore of the caller's category and prefix index as in
                // ReadDefaults.
                CyConfigCategory cachePrevCat = eventArgs.ConfigCategory;
                int previousPrefixIndex = eventArgs.PrefixIndex;
                eventArgs.ConfigCategory = category;
                eventArgs.PrefixIndex = -1;
                this.fillProperties.WriteDefaults(eventArgs);
                eventArgs.ConfigCategory = cachePrevCat;
                eventArgs.PrefixIndex = previousPrefixIndex;
            }
            // The result is whether the configuration could be persisted; options that could not
            // be created are skipped silently.
            return (category.Configuration.PersistChanges());
        }

        public override object Clone()
        {
            return new LineProperties(this);
        }

        #region Dipose
        protected override void Dispose(bool disposing)
        {
            try
            {
                // disposed ensures the fill is disposed at most once, even if Dispose is called again;
                // the base is still disposed every time.
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (this.fillProperties != null)
                        {
                            this.fillProperties.Dispose();
                        }
                    }
                }
                this.disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Serialization function used for serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            DataVersion = CurrentDataVersion;
            base.GetObjectData(info, context);

            info.AddValue("LineStyle", this.lineStyle);
            info.AddValue("PenStyle", this.penStyle);
            info.AddValue("LineColor", this.lineColor);
            info.AddValue("Width", this.width);
            info.AddValue("FillProperties", this.fillProperties);
            info.AddValue("userPenstyle", this.userPenstyle);
            info.AddValue("useSymbol", this.useSymbol);
        }
        #endregion

        private void CopyLineValuesTo(LineProperties destinationLineProps)
        {
            // The shared Empty and Default instances are never written to, so copying into them
            // does nothing and they keep their values.
            if (LineProperties.IsConstant(destinationLineProps))
            {
                return;
            }

            destinationLineProps.LineStyle = this.LineStyle;
            destinationLineProps.PenStyle = this.PenStyle;
            destinationLineProps.LineColor = this.LineColor;
            destinationLineProps.Width = this.Width;
            // An existing destination fill is updated in place or disposed, so the destination
            // never shares a FillProperties instance with the source.
            if (this.FillProperties == null)
            {
                if (destinationLineProps.FillProperties != null)
                {
                    destinationLineProps.FillProperties.Dispose();
                    destinationLineProps.FillProperties = null;
                }
            }
            else if (destinationLineProps.FillProperties == null)
            {
                destinationLineProps.FillProperties = (FillProperties)(this.FillProperties.Clone());
            }
            else
            {
                destinationLineProps.FillProperties.CopyValuesFrom(this.FillProperties);
            }
            destinationLineProps.EndCap = this.EndCap;
            if (this.userPenstyle != null)
            {
                if (destinationLineProps.userPenstyle == null)
                {
                    destinationLineProps.userPenstyle = new LineData(this.userPenstyle);
                }
                else
                {
                    destinationLineProps.userPenstyle.CopyValuesFrom(this.userPenstyle);
                }
                // The GUID is copied separately so both objects refer to the same entry in
                // UserLines for Equals and for matching after deserialization.
                destinationLineProps.userPenstyle.LineGuid = userPenstyle.LineGuid;
            }
            else
            {
                destinationLineProps.userPenstyle = null;
            }
            destinationLineProps.UseSymbol = this.UseSymbol;
        }

        #region Privates
        /// <summary>
        /// Calculates the pen width in device units corresponding to the line width of this object.
        /// </summary>
        /// <param name="graphics"></param>
        /// <returns></returns>
        private float ToDeviceWidth(System.Drawing.Graphics graphics)
        {
            return ToDeviceWidth(graphics, this.Width);
        }

        /// <summary>
        /// Creates a pen to paint lines corresponding to the attributes of this object.
        /// </summary>
        /// <param name="curLineWidth"></param>
        /// <returns></returns>
        private Pen MakePen(float curLineWidth)
        {
            return this.MakePen(curLineWidth, this.lineColor);
        }

        /// <summary>
        /// Creates a pen to paint lines according to line width, line style and filling style of this object.
        /// </summary>
        /// <param name="curLineWidth"></param>
        /// <param name="curLineColor"></param>
        /// <returns></returns>
        private Pen MakePen(float curLineWidth, Color curLineColor)
        {
            switch (this.lineStyle)
            {
                // Empty returns null instead of a pen, so callers must check for null before
                // drawing.
                case LineStyle.Empty:
                    return null;
 
                case LineStyle.Solid:
                    Pen pen = new Pen(curLineColor, curLineWidth);
                    this.SetPenStyle(pen);
                    pen.StartCap =
                        pen.EndCap = this.endCap;
                    return pen;

                case LineStyle.Filled:
                    Pen fillPen;
                    Brush brush = null;
                    // A fill style other than Empty paints the line with the fill brush; without a
                    // brush the given colour is used.
                    if (this.fillProperties != null && this.fillProperties.FillStyle != FillStyle.Empty)
                    {
                        brush = this.fillProperties.CreateBrush();
                    }
                    if (brush != null)
                    {
                        fillPen = new Pen(brush, curLineWidth);
                    }
                    else
                    {
                        fillPen = new Pen(curLineColor, curLineWidth);
                    }
                    this.SetPenStyle(fillPen);
                    fillPen.StartCap = fillPen.EndCap = this.endCap;
                    return fillPen;

                default:
                    // Pens.Transparent is a shared system pen; callers must not dispose it.
                    return Pens.Transparent;
            }
        }

        /// <summary>
        /// Creates a cached pen to paint lines corresponding to the attributes of this object.
        /// </summary>
        /// <param name="curLineWidth"></param>
        /// <returns></returns>
        private Pen MakeCachedPen(float curLineWidth)
        {
            switch (this.lineStyle)
            {
                case LineStyle.Empty:
                    this.lastCreatedPen = null;
                    return null;

                case LineStyle.Solid:
                    // The pen comes from a shared cache and is changed in place, so its width and
                    // dash style affect every other user of the same cached pen.
                    Pen pen = Singleton<GdiCache>.Instance.GetPen(this.lineColor);
                    pen.Width = curLineWidth;
                    this.SetPenStyle(pen);
                    this.lastCreatedPen = null;
                    return pen;

                case LineStyle.Filled:
                    Pen fillPen;
                    Brush brush = null;
                    if (this.fillProperties != null && this.fillProperties.FillStyle != FillStyle.Empty)
                    {
                        brush = this.fillProperties.CreateBrush();
                    }
                    if (brush != null)
                    {
                        fillPen = new Pen(brush, curLineWidth);
                    }
                    else
                    {
                        fillPen = new Pen(this.LineColor, curLineWidth);
                    }
                    this.SetPenStyle(fillPen);
                    fillPen.StartCap = fillPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    this.lastCreatedPen = fillPen;
                    return fillPen;

                default:
                    this.lastCreatedPen = null;
                    return Pens.Transparent;
            }
        }

        /// <summary>
        /// Checks whether a given LineProperties object is constant.
        /// </summary>
        /// <param name="destinationLineProps"></param>
        /// <returns></returns>
        private static bool IsConstant(LineProperties destinationLineProps)
        {
            return (ReferenceEquals(destinationLineProps, LineProperties.Empty) || ReferenceEquals(destinationLineProps, LineProperties.Default));
        }

        /// <summary>
        /// Converts a given line width in mm to device points for a transparent device context.
        /// </summary>
        /// <param name="curLineWidth"></param>
        /// <returns></returns>
        private static float ToDeviceWidth(System.Drawing.Graphics graphics, float curLineWidth)
        {
            float lineWidth;
            switch (graphics.PageUnit)
            {
                case GraphicsUnit.Display:
                case GraphicsUnit.Pixel:
                    // One millimetre is 1/25.4 inch, so mm / 25.4 * DPI gives device pixels
                    // rounded to a whole number. Example: 0.25 mm at 96 DPI is 0.25 / 25.4 * 96 =
                    // 0.945, which rounds to 1 pixel; widths under about 0.13 mm at 96 DPI round
                    // to 0, which GDI+ draws as a one-pixel hairline.
                    lineWidth = (float)Util.Round((curLineWidth / 25.4) * (graphics.DpiX), 0);
                    break;

                case GraphicsUnit.Document:
                    // Document units are 1/300 inch, so 0.25 mm gives 0.25 / 25.4 * 300 = 2.95
                    // units, kept unrounded.
                    lineWidth = (curLineWidth / 25.4F) * 300F;
                    break;

                case GraphicsUnit.Point:
                    // Points are 1/72 inch: 0.25 mm gives 0.25 / 25.4 * 72 = 0.709 points.
                    lineWidth = (curLineWidth / 25.4F) * 72F;
                    break;

                case GraphicsUnit.Inch:
                    lineWidth = curLineWidth / 25.4F;
                    break;

                default:
                    // Millimetre page units need no conversion; World and any other unit also fall
                    // through here and receive the raw millimetre value.
                    lineWidth = curLineWidth;
                    break;
            }
            return lineWidth;
        }
        #endregion


        public void TransferProperty(string propertyName, object sourceData)
        {
            if (propertyName == "LineStyle")
            {
                LineProperties source = sourceData as LineProperties;
                if (source != null)
                {
                    // Only the dash pattern is transferred; UseSymbol is turned on by the source
                    // but never turned off.
                    if (source.UserPenstyle == null)
                    {
                        this.userPenstyle = null;
                    }
                    else
                    {
                        if (this.userPenstyle == null)
                        {
                            this.userPenstyle = new LineData(source.UserPenstyle);
                        }
                        else
                        {
                            this.userPenstyle.CopyValuesFrom(source.UserPenstyle);
                        }
                    }
                    if (source.UseSymbol==true)
                    {
                        this.useSymbol = true;
                    }
                }
            }
        }
    }
}
