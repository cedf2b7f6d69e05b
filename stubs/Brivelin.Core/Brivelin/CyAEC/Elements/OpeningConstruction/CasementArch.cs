// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A casement with an arched top (round or pointed) over the box of its nodes.</summary>
    [Serializable]
    public class CasementArch : Casement
    {
        public CasementArch(Construction construction, ArchType archType) : base(construction)
        {
            ArchType = archType;
        }

        public ArchType ArchType { get; set; }


        protected override ElementShape CreateShape(double x1, double y1, double x2, double y2)
        {
            return ArchShapes.Arch(x1, y1, x2, y2, ArchType, false);
        }

        public virtual double ArchRiseTop { get; set; }

        public virtual double ArchRiseBottom { get; set; }
    }
}
