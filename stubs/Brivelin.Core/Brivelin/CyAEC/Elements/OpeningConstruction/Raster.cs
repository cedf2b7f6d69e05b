// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The raster of a window construction: the widths of its fields along X and Y.</summary>
    [Serializable]
    public class Raster : ICloneable
    {
        private const double tolerance = 1e-6;

        public Raster()
        {
        }

        /// <summary>One field of the construction's size.</summary>
        public Raster(Construction construction)
        {
            Parent = construction;
            FieldsX.Add(construction.Width);
            FieldsY.Add(construction.Height);
        }

        public Raster(Raster source)
        {
            CopyValuesFrom(source);
            Parent = source.Parent;
        }

        [NonSerialized] private Construction parent;

        public Construction Parent
        {
            get { return parent; }
            private set { parent = value; }
        }

        public List<double> FieldsX { get; } = new List<double>();

        public List<double> FieldsY { get; } = new List<double>();

        public double Width
        {
            get { return Sum(FieldsX, FieldsX.Count); }
        }

        public double Height
        {
            get { return Sum(FieldsY, FieldsY.Count); }
        }

        /// <summary>The position of the node (boundary indices along X and Y).</summary>
        public Vector2 GetNodePosition(int nodeX, int nodeY)
        {
            return new Vector2(Sum(FieldsX, nodeX), Sum(FieldsY, nodeY));
        }

        /// <summary>The node at the point, null when the point lies on no node.</summary>
        public RasterNode GetRasterNode(Vector2 point)
        {
            int nodeX = GetBoundary(FieldsX, point.X);
            int nodeY = GetBoundary(FieldsY, point.Y);
            if (nodeX < 0 || nodeY < 0)
                return null;
            return new RasterNode(this, nodeX, nodeY);
        }

        /// <summary>
        /// Sets the fields between the nodes of each raster parameter so that they measure the
        /// parameter's length; the fields keep their proportions.
        /// </summary>
        public void ApplyParameters(List<Parameter> parameters)
        {
            foreach (Parameter parameter in parameters)
            {
                var rasterParameter = parameter as ParameterRaster;
                if (rasterParameter == null || !rasterParameter.HasValidRasterNodes || parameter.Length <= 0)
                    continue;
                if (rasterParameter.IsHorizontal)
                    Scale(FieldsX, parameter.Node0.NodeX, parameter.Node1.NodeX, parameter.Length);
                else if (rasterParameter.IsVertical)
                    Scale(FieldsY, parameter.Node0.NodeY, parameter.Node1.NodeY, parameter.Length);
            }
        }

        public void CopyValuesFrom(Raster source)
        {
            FieldsX.Clear();
            FieldsX.AddRange(source.FieldsX);
            FieldsY.Clear();
            FieldsY.AddRange(source.FieldsY);
        }

        public void ReconstructReferences(Construction construction)
        {
            Parent = construction;
        }

        public object Clone()
        {
            return new Raster(this);
        }

        private static void Scale(List<double> fields, int node1, int node2, double length)
        {
            int from = Math.Min(node1, node2), to = Math.Max(node1, node2);
            double current = Sum(fields, to) - Sum(fields, from);
            if (current <= 0)
                return;
            for (int i = from; i < to; i++)
                fields[i] *= length / current;
        }

        private static int GetBoundary(List<double> fields, double value)
        {
            double position = 0.0;
            for (int i = 0; i <= fields.Count; i++)
            {
                if (Math.Abs(position - value) < tolerance)
                    return i;
                if (i < fields.Count)
                    position += fields[i];
            }
            return -1;
        }

        private static double Sum(List<double> fields, int count)
        {
            double sum = 0.0;
            for (int i = 0; i < count && i < fields.Count; i++)
                sum += fields[i];
            return sum;
        }
    }
}
