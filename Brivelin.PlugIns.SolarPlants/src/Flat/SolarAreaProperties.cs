using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;

namespace Brivelin.PlugIns.SolarPlants.Flat
{
    /// <summary>
    /// The common properties of a flat-roof solar area: its contour (the first polygon, then its
    /// holes), its module grid and the direction the rows run, the module type, and how the area,
    /// its systems and modules and their labels are drawn.
    /// </summary>
    [Serializable]
    public class SolarAreaProperties : AECProperties
    {
        private Poly3Ex contour = new Poly3Ex();
        private Grid grid;
        private bool defaultDirY;
        private string moduleType = string.Empty;
        private bool enableBoxCommon = true;
        private LineProperties areaLineProps = new LineProperties(1f, Color.Black);
        private LineProperties systemLineProps = new LineProperties(1f, Color.Blue);
        private LineProperties moduleLineProps = new LineProperties(1f, Color.DarkBlue);
        private Font font = new Font(FontFamily.GenericSansSerif, 8f);
        private TextData textData = new TextData();

        public SolarAreaProperties()
            : base(typeof(BaseSolarArea), 0)
        {
            grid = new Grid(this);
        }

        public SolarAreaProperties(SolarAreaProperties source)
            : base(source)
        {
            contour = new Poly3Ex(source.contour);
            grid = source.grid == null ? null : (Grid)source.grid.Clone();
            if (grid != null)
                grid.Owner = this;
            defaultDirY = source.defaultDirY;
            moduleType = source.moduleType;
            enableBoxCommon = source.enableBoxCommon;
            areaLineProps = (LineProperties)source.areaLineProps.Clone();
            systemLineProps = (LineProperties)source.systemLineProps.Clone();
            moduleLineProps = (LineProperties)source.moduleLineProps.Clone();
            font = (Font)source.font.Clone();
            textData = (TextData)source.textData.Clone();
        }

        protected SolarAreaProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            contour = (Poly3Ex)info.GetValue("contour", typeof(Poly3Ex));
            grid = (Grid)info.GetValue("grid", typeof(Grid));
            if (grid != null)
                grid.Owner = this;
            defaultDirY = info.GetBoolean("defaultDirY");
            moduleType = info.GetString("moduleType");
            enableBoxCommon = info.GetBoolean("enableBoxCommon");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("contour", contour);
            info.AddValue("grid", grid);
            info.AddValue("defaultDirY", defaultDirY);
            info.AddValue("moduleType", moduleType);
            info.AddValue("enableBoxCommon", enableBoxCommon);
        }

        public override object Clone()
        {
            return new SolarAreaProperties(this);
        }

        /// <summary>The area's outline, then its holes.</summary>
        public Poly3Ex Contour
        {
            get { return contour; }
            set { contour = value; }
        }

        /// <summary>The module grid laid over the area (set by the kind of plant chosen).</summary>
        public Grid Grid
        {
            get { return grid; }
            set { grid = value; }
        }

        /// <summary>Whether the rows run along the area's y axis instead of its x axis.</summary>
        public bool DefaultDirY
        {
            get { return defaultDirY; }
            set { defaultDirY = value; }
        }

        /// <summary>The flat system file the modules are taken from.</summary>
        public string ModuleType
        {
            get { return moduleType; }
            set { moduleType = value; }
        }

        /// <summary>Whether the common box of the properties page is enabled.</summary>
        public bool EnableBoxCommon
        {
            get { return enableBoxCommon; }
            set { enableBoxCommon = value; }
        }

        public LineProperties AreaLineProps
        {
            get { return areaLineProps; }
            set { areaLineProps = value; }
        }

        public LineProperties SystemLineProps
        {
            get { return systemLineProps; }
            set { systemLineProps = value; }
        }

        public LineProperties ModuleLineProps
        {
            get { return moduleLineProps; }
            set { moduleLineProps = value; }
        }

        /// <summary>The font of the labels in plan.</summary>
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>How the labels in plan are set.</summary>
        public TextData TextData
        {
            get { return textData; }
            set { textData = value; }
        }
    }
}
