using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace DortaRo.Elements.BarElements
{
    /// <summary>
    /// A free bar (a timber of the roof structure) along an axis, with the cross section of its
    /// properties.
    /// </summary>
    [Serializable()]
    public class BarBaseElement : BarNcBaseElement
    {
        private Line3 axis = new Line3();

        public BarBaseElement(Document doc, BarBaseProperties properties, Line3 axis)
            : base(doc, properties, true)
        {
            this.axis = new Line3(axis.p1, axis.p2);
            // The bar's node holds its axis frame (x along the axis).
            Bough.Matrix = Matrix34.FromTwoPoints(axis.p1, axis.p2);
        }

        public BarBaseElement(BarBaseElement src) : base(src)
        {
            axis = new Line3(src.axis.p1, src.axis.p2);
        }

        public BarBaseElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            axis = (Line3)info.GetValue("Axis", typeof(Line3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Axis", axis);
        }

        /// <summary>
        /// The bar's axis from its start to its end.
        /// </summary>
        public Line3 Axis
        {
            get { return axis; }
        }

        public override double CrossSectionHeight
        {
            get { return NcBaseProperties.Height; }
        }

        public override double CrossSectionWidth
        {
            get { return NcBaseProperties.Width; }
        }

        /// <summary>The bar in plan: its axis widened by the width of its cross section (about the foot of an upright bar).</summary>
        public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            Vector2 start = new Vector2(axis.p1), end = new Vector2(axis.p2);
            double half = CrossSectionWidth / 2.0;
            bool upright = end.GetDistanceTo(start) < 1e-9;
            Vector2 along = upright ? new Vector2(half, 0) : (end - start).Normalize() * half;
            Vector2 across = along.Perpendiculared();
            if (upright)
            {
                start = start - along;
                end = end + along;
            }
            return new Brivelin.CyMath.Geo2D.Poly2(new[] { start + across, end + across, end - across, start - across }) { Closed = true };
        }

        public override object Clone()
        {
            return new BarBaseElement(this);
        }

        public override object CloneUndo()
        {
            return new BarBaseElement(this);
        }
    }
}
