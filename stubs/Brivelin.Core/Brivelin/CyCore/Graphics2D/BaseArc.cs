// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D arc.</summary>
    [Serializable]
    public class BaseArc : Base2DObject
    {
        public BaseArc(Document document, bool viewSpecific, Arc3 arc, Filled2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Arc = arc;
        }

        public Arc3 Arc { get; set; }

        public Vector3 StartPoint
        {
            get { return Arc.StartPoint; }
        }

        public Vector3 EndPoint
        {
            get { return Arc.EndPoint; }
        }

        /// <summary>The object's own properties.</summary>
        public new Filled2DProperties Props2D
        {
            get { return (Filled2DProperties)base.Props2D; }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            InsertOutline(viewMan, Arc.Discretize(false));
        }
    }
}
