// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A round casement: the circle inside the box of its nodes.</summary>
    [Serializable]
    public class CasementCircle : Casement
    {
        public CasementCircle(Construction construction) : base(construction)
        {
        }


        protected override ElementShape CreateShape(double x1, double y1, double x2, double y2)
        {
            return ArchShapes.Ellipse(x1, y1, x2, y2);
        }
    }
}
