// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A node of a construction's raster: the crossing of two field boundaries (their indices).</summary>
    [Serializable]
    public class RasterNode
    {
        [NonSerialized] private Raster raster;

        public RasterNode()
        {
        }

        public RasterNode(RasterNode source) : this(source.raster, source.NodeX, source.NodeY)
        {
        }

        public RasterNode(Raster raster, int nodeX, int nodeY)
        {
            this.raster = raster;
            NodeX = nodeX;
            NodeY = nodeY;
        }

        public int NodeX { get; set; }

        public int NodeY { get; set; }

        public Raster Raster
        {
            get { return raster; }
            set { raster = value; }
        }

        /// <summary>Whether the node lies in its raster.</summary>
        public bool IsValid
        {
            get { return raster != null && NodeX >= 0 && NodeY >= 0 && NodeX <= raster.FieldsX.Count && NodeY <= raster.FieldsY.Count; }
        }

        /// <summary>The node's position in the raster.</summary>
        public Vector2 Position
        {
            get { return raster == null ? new Vector2() : raster.GetNodePosition(NodeX, NodeY); }
        }

        public void CopyValuesFrom(RasterNode source)
        {
            NodeX = source.NodeX;
            NodeY = source.NodeY;
            if (source.raster != null)
                raster = source.raster;
        }
    }
}
