// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D circle.</summary>
    [Serializable]
    public class BaseCircle : Base2DObject
    {
        public BaseCircle(Document document, bool viewSpecific, Circle3 circle, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Circle = circle;
        }

        public Circle3 Circle { get; set; }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Circle.Discretize());
        }
    }
}
