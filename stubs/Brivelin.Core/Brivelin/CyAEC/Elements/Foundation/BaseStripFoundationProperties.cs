// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>The properties of a strip foundation.</summary>
    [Serializable]
    public class BaseStripFoundationProperties : Brivelin.CyAEC.Elements.Wall.BaseWallProperties
    {
    /// <summary>Strip properties: their texture lies by one placement (the one their page shows).</summary>
    public BaseStripFoundationProperties()
        {
            TextureTransformList.Add(new Brivelin.CyMath.Transform3D());
        }

        public BaseStripFoundationProperties(Type objectType, int objectSubType, bool readDefaults) : base(objectType, objectSubType, readDefaults)
        {
            TextureTransformList.Add(new Brivelin.CyMath.Transform3D());
        }


    /// <summary>How far the strip's top lies above the top of its story.</summary>
    public virtual double Level { get; set; }

    /// <summary>The layout's thickness changed: the strip takes it.</summary>
    public void OnThicknessChanged(object sender, EventArgs e)
    {
        if (sender is Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties layout)
            Thickness = layout.Thickness;
    }

    }
}
