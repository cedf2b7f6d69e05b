// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Layer;
using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A foundation slab: its outline, openings, thickness and layers.</summary>
    public class BaseFoundation : AECElement
    {

        public BaseFoundation()
        {
        }

        public BaseFoundation(Document doc) : base(doc)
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

        /// <summary>The foundation's plan area (the area of its contour); the story is the one it lies on, or null.</summary>
        public double GetArea(Brivelin.CyAEC.Model.BStory story)
        {
            return Contour != null ? Contour.Area : 0;
        }

        public BasePropertiesCollList Properties { get; set; }

        public virtual List<BaseOpening> Openings { get; } = new List<BaseOpening>();

        public virtual FoundationProperties FoundationProps { get; set; } = new FoundationProperties();

        public virtual BaseLayoutProperties Layout { get; set; } = new BaseLayoutProperties();
    }
}
