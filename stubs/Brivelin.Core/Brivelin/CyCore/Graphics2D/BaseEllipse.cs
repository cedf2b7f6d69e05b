// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D ellipse.</summary>
    [Serializable]
    public class BaseEllipse : Base2DObject
    {
        public BaseEllipse(Document document, bool viewSpecific, Ellipse3 ellipse, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Ellipse = ellipse;
        }

        public Ellipse3 Ellipse { get; set; }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        /// <summary>The ellipse as a closed polygon of 36 points.</summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            Poly3 outline = new Poly3 { Closed = true };
            double cos = Math.Cos(Ellipse.Rotation), sin = Math.Sin(Ellipse.Rotation);
            for (int i = 0; i < 36; i++)
            {
                double x = Ellipse.RadiusX * Math.Cos(2 * Math.PI * i / 36), y = Ellipse.RadiusY * Math.Sin(2 * Math.PI * i / 36);
                outline.Points.Add(new Vector3(Ellipse.Center.x + x * cos - y * sin, Ellipse.Center.y + x * sin + y * cos, Ellipse.Center.z));
            }
            InsertOutline(viewMan, outline);
        }
    }
}
