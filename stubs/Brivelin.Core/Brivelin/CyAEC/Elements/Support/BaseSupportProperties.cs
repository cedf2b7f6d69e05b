// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Support
{
    /// <summary>The properties of a support of one cross section.</summary>
    [Serializable]
    public class BaseSupportProperties : AECProperties
    {
    public BaseSupportProperties(SupportType supportType, bool readDefaults) : this(supportType)
        {
        }

        public BaseSupportProperties(SupportType supportType) : base(typeof(BaseSupport), (int)supportType)
        {
            SupportType = supportType;
            // A new support's cross section.
            Width = Depth = 0.3;
        }

        public SupportType SupportType { get; }

        public virtual double Width { get; set; }

        public virtual double Depth { get; set; }

        public virtual double Height { get; set; }

        /// <summary>Whether the support's height runs up to the story's top at its place.</summary>
        public virtual bool AutoHeight { get; set; }

        public virtual Brivelin.CyGUI.Drawing.LineProperties LineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

        /// <summary>The placement of the support's texture.</summary>
        public virtual Brivelin.CyMath.Transform3D TextureTransform { get; set; } = new Brivelin.CyMath.Transform3D();
    }
}
