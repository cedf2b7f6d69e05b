// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Ceiling
{
    /// <summary>The properties of a ceiling.</summary>
    [Serializable]
    public class BaseCeilingProperties : AECProperties
    {
        public BaseCeilingProperties(bool readDefaults) : this(typeof(BaseCeiling), readDefaults)
        {
        }

        public BaseCeilingProperties(Type objectType, bool readDefaults) : base(objectType, 0)
        {
        }

        public BaseCeilingProperties() : base(typeof(BaseCeiling), 0)
        {
        }

        public BaseCeilingProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual Brivelin.CyGUI.Drawing.LineProperties LineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

        /// <summary>The placement of the ceiling's texture.</summary>
        public virtual Brivelin.CyMath.Transform3D TextureTransform { get; set; } = new Brivelin.CyMath.Transform3D();

        public virtual double Level { get; set; }

        /// <summary>The ceiling's thickness (its top lies at the story's height).</summary>
        public virtual double Thickness { get; set; }

        /// <summary>The layout's thickness changed: the ceiling takes it.</summary>
        public virtual void OnThicknessChanged(object sender, EventArgs e)
        {
            Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties layout = sender as Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties;
            if (layout != null)
                Thickness = layout.Thickness;
        }

        /// <summary>Whether the ceiling's section is filled as its material says.</summary>
        public virtual bool UseMaterialFillProps { get; set; }
    }
}
