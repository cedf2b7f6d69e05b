// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>The properties of a strip foundation.</summary>
    public class BaseStripFoundationProperties : Brivelin.CyAEC.Elements.Wall.BaseWallProperties
    {
    public BaseStripFoundationProperties()
        {
        }

        public BaseStripFoundationProperties(Type objectType, int objectSubType, bool readDefaults) : base(objectType, objectSubType, readDefaults)
        {
        }


    public virtual dynamic Level { get; set; }

    public virtual dynamic WallFaceLineProps { get; set; }

    public virtual dynamic OnThicknessChanged { get; set; }

    public virtual dynamic TextureTransformList { get; set; }
    }
}
