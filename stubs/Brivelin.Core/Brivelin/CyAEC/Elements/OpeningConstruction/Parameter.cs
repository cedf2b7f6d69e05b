// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>
    /// A named dimension of a window construction, measured between raster nodes (Node0 to Node1,
    /// Node2 for a parallel dimension), drawn at a distance from them.
    /// </summary>
    [Serializable]
    public abstract class Parameter : ICloneable
    {
        [NonSerialized] private Construction parent;

        protected Parameter(Construction construction, string name, int node0X, int node0Y, int node1X, int node1Y, int node2X, int node2Y, double length, double distance)
        {
            parent = construction;
            Raster raster = construction == null ? null : construction.Raster;
            Name = name;
            Node0 = new RasterNode(raster, node0X, node0Y);
            Node1 = new RasterNode(raster, node1X, node1Y);
            // A third node only for a parallel dimension.
            Node2 = node2X < 0 || node2Y < 0 ? null : new RasterNode(raster, node2X, node2Y);
            Length = length;
            Distance = distance;
        }

        public Construction Parent
        {
            get { return parent; }
        }

        public string Name { get; set; }

        /// <summary>The measured length.</summary>
        public double Length { get; set; }

        /// <summary>How far the dimension line lies from its base line.</summary>
        public double Distance { get; set; }

        public RasterNode Node0 { get; private set; }

        public RasterNode Node1 { get; private set; }

        public RasterNode Node2 { get; private set; }

        /// <summary>Whether the nodes lie in the raster.</summary>
        public virtual bool HasValidRasterNodes
        {
            get { return Node0.IsValid && Node1.IsValid && (Node2 == null || Node2.IsValid); }
        }

        public bool IsHorizontal
        {
            get { return Node0.NodeY == Node1.NodeY && Node0.NodeX != Node1.NodeX; }
        }

        public bool IsVertical
        {
            get { return Node0.NodeX == Node1.NodeX && Node0.NodeY != Node1.NodeY; }
        }

        /// <summary>The line between the measured points.</summary>
        public virtual Line2 CreateBaseLine()
        {
            return new Line2(Node0.Position, Node1.Position);
        }

        /// <summary>The box around the base line and the dimension line.</summary>
        public BBox2 GetBBox()
        {
            Line2 baseLine = CreateBaseLine();
            Line2 dimensionLine = baseLine.CreateParallel(Distance);
            return new BBox2(new[] { baseLine.p1, baseLine.p2, dimensionLine.p1, dimensionLine.p2 });
        }

        public virtual void CopyValuesFrom(Parameter source)
        {
            Name = source.Name;
            Length = source.Length;
            Distance = source.Distance;
            Node0.CopyValuesFrom(source.Node0);
            Node1.CopyValuesFrom(source.Node1);
            if (source.Node2 == null)
                Node2 = null;
            else if (Node2 == null)
                Node2 = new RasterNode(source.Node2.Raster, source.Node2.NodeX, source.Node2.NodeY);
            else
                Node2.CopyValuesFrom(source.Node2);
        }

        public void CopyValuesTo(Parameter destination)
        {
            destination.CopyValuesFrom(this);
        }

        public void ReconstructReferences(Construction construction)
        {
            parent = construction;
            Node0.Raster = construction.Raster;
            Node1.Raster = construction.Raster;
            if (Node2 != null)
                Node2.Raster = construction.Raster;
        }

        public object Clone()
        {
            var clone = (Parameter)MemberwiseClone();
            clone.Node0 = new RasterNode();
            clone.Node1 = new RasterNode();
            clone.Node2 = null;
            clone.CopyValuesFrom(this);
            return clone;
        }
    }
}
