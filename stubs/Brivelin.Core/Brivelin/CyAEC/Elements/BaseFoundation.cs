// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A foundation (flat foundation or base plate).</summary>
    public class BaseFoundation : AECElement
    {
        public BaseFoundation()
        {
        }

        /// <summary>A foundation with the outline on the foil.</summary>
        public BaseFoundation(Document doc, BFoil foil, Poly2 contour, BasePropertiesCollList properties)
            : base(doc)
        {
            Contour = contour;
            Properties = properties ?? new BasePropertiesCollList();
        }

        public Poly2 Contour { get; set; }

        public BasePropertiesCollList Properties { get; set; }

    }
}
