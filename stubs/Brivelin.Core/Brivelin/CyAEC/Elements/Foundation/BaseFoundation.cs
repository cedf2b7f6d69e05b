// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A foundation slab: its outline, openings, thickness and layers.</summary>
    public class BaseFoundation : AECElement
    {
        public virtual Poly3 Contour { get; set; } = new Poly3();

        public virtual List<BaseOpening> Openings { get; } = new List<BaseOpening>();

        public virtual FoundationProperties FoundationProps { get; set; } = new FoundationProperties();

        public virtual BaseLayoutProperties Layout { get; set; } = new BaseLayoutProperties();
    }
}
