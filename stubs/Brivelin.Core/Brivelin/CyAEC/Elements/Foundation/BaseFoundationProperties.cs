// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>The properties of a foundation of one type.</summary>
    [Serializable]
    public class BaseFoundationProperties : AECProperties
    {
        public BaseFoundationProperties(FoundationType type, bool readDefaults) : base(typeof(BaseFoundation), (int)type)
        {
            FoundationType = type;
        }

        public FoundationType FoundationType { get; set; }

        /// <summary>Whether the foundation narrows to the top (a cone or frustum).</summary>
        public bool IsConus { get; set; }

        /// <summary>Sets the foundation's type and shape.</summary>
        public void InitType(FoundationType type, bool isConus)
        {
            FoundationType = type;
            IsConus = isConus;
        }

        /// <summary>The name of the foundation's type (a base plate or a single foundation).</summary>
        public string GetTypeName()
        {
            return ResourceHelper.GetString(FoundationType == FoundationType.BasePlate ? "strBasePlateSingular" : "strFoundationSingular");
        }

        /// <summary>The layout's thickness changed: the foundation takes it.</summary>
        public void OnThicknessChanged(object sender, EventArgs e)
        {
            if (sender is BaseLayoutProperties layout)
                Thickness = layout.Thickness;
        }

        public virtual LineProperties LineProps { get; set; } = new LineProperties();

        public virtual TextureTransform TextureTransform { get; set; } = new TextureTransform();

        /// <summary>How far the foundation's top lies above the top of its story (its foot is that less its thickness).</summary>
        public virtual double Level { get; set; }

        /// <summary>The foundation's thickness (the layout's default; its page keeps the two equal).</summary>
        public virtual double Thickness { get; set; } = 0.24;
    }
}
