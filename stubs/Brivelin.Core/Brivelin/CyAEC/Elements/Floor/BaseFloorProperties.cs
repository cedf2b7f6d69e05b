// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Floor
{
    /// <summary>The properties of a floor.</summary>
    [Serializable]
    public class BaseFloorProperties : AECProperties
    {
        public BaseFloorProperties() : base(typeof(BaseFloor), 0)
        {
        }

        public BaseFloorProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        /// <summary>The layout's thickness changed: the floor takes it.</summary>
        public virtual void OnThicknessChanged(object sender, EventArgs e)
        {
            Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties layout = sender as Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties;
            if (layout != null)
                Thickness = layout.Thickness;
        }

        /// <summary>The floor's level above its story's.</summary>
        public virtual double Level { get; set; }

        public virtual double Thickness { get; set; }

        /// <summary>Whether the floor's section is filled as its material says.</summary>
        public virtual bool UseMaterialFillProps { get; set; }

        public virtual Brivelin.CyGUI.Drawing.LineProperties LineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

        /// <summary>The placement of the floor's texture.</summary>
        public virtual Brivelin.CyMath.Transform3D TextureTransform { get; set; } = new Brivelin.CyMath.Transform3D();
    }
}
