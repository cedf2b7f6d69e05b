// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A casement with a half arch (rising to the right) over the box of its nodes.</summary>
    [Serializable]
    public class CasementArchHalf : CasementArch
    {
        public CasementArchHalf(Construction construction, ArchType archType) : base(construction, archType)
        {
        }


        protected override ElementShape CreateShape(double x1, double y1, double x2, double y2)
        {
            return ArchShapes.Arch(x1, y1, x2, y2, ArchType, true);
        }
    }
}
