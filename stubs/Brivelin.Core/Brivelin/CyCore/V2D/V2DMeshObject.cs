// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The edges of a mesh seen in a 2D view.</summary>
    public class V2DMeshObject : V2DObject
    {
        public V2DMeshObject(IEnumerable<Line2> meshLines, LineProperties lineProps)
        {
            MeshLines = new List<Line2>(meshLines);
            LineProps = lineProps;
        }

        /// <summary>
        /// A scene node seen in a 2D view: the outline of its world bounds in plan (seeing its mesh's edges is the
        /// renderer's work), moved by the matrix.
        /// </summary>
        public V2DMeshObject(ISceneNode node, Vector3 position, Matrix4 matrix, LineProperties lineProps, V2DObjectBehaviorFlags flags, Representation2D representation)
            : this(new Line2[0], lineProps)
        {
            IBounds bounds = node.WorldBounds;
            if (bounds != null)
            {
                var corners = new[] { new Vector2(bounds.BoxMin.x, bounds.BoxMin.y), new Vector2(bounds.BoxMax.x, bounds.BoxMin.y),
                                      new Vector2(bounds.BoxMax.x, bounds.BoxMax.y), new Vector2(bounds.BoxMin.x, bounds.BoxMax.y) };
                for (int i = 0; i < 4; i++)
                    MeshLines.Add(new Line2(corners[i], corners[(i + 1) % 4]));
                Transform(matrix);
            }
        }

        public List<Line2> MeshLines { get; private set; }

        public LineProperties LineProps { get; private set; }

        public override V2DBoundingBox GetBoundingBox()
        {
            return V2DMultiLines.LineBounds(MeshLines);
        }

        public override void Transform(Matrix4 matrix)
        {
            V2DMultiLines.TransformLines(MeshLines, matrix);
        }
    }
}
