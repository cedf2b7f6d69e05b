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
        }

        public BarBaseElement(BarBaseElement src) : base(src)
        {
            axis = new Line3(src.axis.p1, src.axis.p2);
        }

        public BarBaseElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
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
