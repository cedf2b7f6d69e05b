// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A strip foundation under a wall.</summary>
    public class BaseStripFoundation : BaseWall
    {
        public BaseStripFoundation()
        {
        }

        public BaseStripFoundation(Document doc, BStory story, Vector3 p1, Vector3 p2, double bottomOffset, double topOffset, BasePropertiesCollList properties)
            : base(doc, story, p1, p2, bottomOffset, topOffset, properties)
        {
        }

    }
}
