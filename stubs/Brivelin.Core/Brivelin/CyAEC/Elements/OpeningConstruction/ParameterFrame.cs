// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A dimension from a raster node to a point of the frame.</summary>
    [Serializable]
    public class ParameterFrame : Parameter
    {
        public ParameterFrame(Construction construction, string name, int node0X, int node0Y, int node1X, int node1Y, int node2X, int node2Y, double length, double distance)
            : base(construction, name, node0X, node0Y, node1X, node1Y, node2X, node2Y, length, distance)
        {
        }

        /// <summary>The point of the frame measured to.</summary>
        public Vector2 FramePos { get; private set; } = new Vector2();

        /// <summary>The raster's size when the frame point was taken.</summary>
        public Vector2 RefSize { get; private set; } = new Vector2();

        public override bool HasValidRasterNodes
        {
            get { return Node0.IsValid; }
        }

        public override Line2 CreateBaseLine()
        {
            return new Line2(Node0.Position, new Vector2(FramePos));
        }

        public override void CopyValuesFrom(Parameter source)
        {
            base.CopyValuesFrom(source);
            var frameParameter = source as ParameterFrame;
            if (frameParameter != null)
            {
                FramePos = new Vector2(frameParameter.FramePos);
                RefSize = new Vector2(frameParameter.RefSize);
            }
        }
    }
}
