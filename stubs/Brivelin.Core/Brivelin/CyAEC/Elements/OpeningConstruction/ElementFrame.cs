// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>An element of the frame: a bar from one raster node to another.</summary>
    [Serializable]
    public abstract class ElementFrame : ElementBase
    {
        [NonSerialized] private Frame frame;

        protected ElementFrame(Frame frame)
        {
            this.frame = frame;
            Raster raster = frame == null || frame.Parent == null ? null : frame.Parent.Raster;
            Node1 = new RasterNode(raster, 0, 0);
            Node2 = new RasterNode(raster, 0, 0);
        }

        public Frame Frame
        {
            get { return frame; }
        }

        public RasterNode Node1 { get; private set; }

        public RasterNode Node2 { get; private set; }

        /// <summary>The bar's axis: the nodes' positions.</summary>
        public override bool Compute()
        {
            IsComputed = Node1.IsValid && Node2.IsValid && Node1.Position.GetDistanceTo(Node2.Position) > 1e-9;
            if (!IsComputed)
                return false;
            Vector2 p1 = Node1.Position, p2 = Node2.Position;
            Vector2 normal = (p2 - p1).Normalize();
            normal = new Vector2(-normal.Y * DefaultBarWidth / 2, normal.X * DefaultBarWidth / 2);
            Edge1.CopyValuesFrom(new Brivelin.CyMath.Geo2D.Line2(p1 + normal, p2 + normal));
            Edge2.CopyValuesFrom(new Brivelin.CyMath.Geo2D.Line2(p1 - normal, p2 - normal));
            return true;
        }

        public override void CopyValuesFrom(ElementBase source)
        {
            base.CopyValuesFrom(source);
            var element = source as ElementFrame;
            if (element != null)
            {
                Node1.CopyValuesFrom(element.Node1);
                Node2.CopyValuesFrom(element.Node2);
            }
        }

        public override void ReconstructReferences(Frame frame)
        {
            this.frame = frame;
            if (frame != null && frame.Parent != null)
            {
                Node1.Raster = frame.Parent.Raster;
                Node2.Raster = frame.Parent.Raster;
            }
        }
    }
}
