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
        /// A scene node seen in a 2D view from above: the edges of its faces (those of its children too),
        /// each point taken to the world by its node's transformation, then by the matrix.
        /// </summary>
        public V2DMeshObject(ISceneNode node, Vector3 position, Matrix4 matrix, LineProperties lineProps, V2DObjectBehaviorFlags flags, Representation2D representation)
            : this(new Line2[0], lineProps)
        {
            Flags = flags;
            AddFaceEdges(node, matrix);
        }

        /// <summary>As above, for a view of the representation flags.</summary>
        public V2DMeshObject(ISceneNode node, Vector3 position, Matrix4 matrix, LineProperties lineProps, V2DObjectBehaviorFlags flags, RepresentationFlags representation)
            : this(new Line2[0], lineProps)
        {
            Flags = flags;
            AddFaceEdges(node, matrix);
        }

        public V2DObjectBehaviorFlags Flags { get; private set; }

        private void AddFaceEdges(ISceneNode node, Matrix4 matrix)
        {
            if (node == null)
                return;
            var geometry = node as Brivelin.CyVisu.SceneGraph.GeometryNode;
            if (geometry != null)
            {
                Matrix4 toView = geometry.WorldTransform.Matrix * matrix;
                for (int f = 0; f < geometry.FaceCount; f++)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    geometry.GetFace(f, ref i0, ref i1, ref i2);
                    int[] corners = { i0, i1, i2 };
                    for (int k = 0; k < 3; k++)
                    {
                        var a = new Vector3();
                        var b = new Vector3();
                        geometry.GetVertex(corners[k], a);
                        geometry.GetVertex(corners[(k + 1) % 3], b);
                        MeshLines.Add(new Line2(new Vector2(toView.MultPoint(a)), new Vector2(toView.MultPoint(b))));
                    }
                }
            }
            for (int i = 0; i < node.ChildCount; i++)
                AddFaceEdges(node.GetChild(i), matrix);
        }

        public List<Line2> MeshLines { get; private set; }

        public override V2DObject Clone()
        {
            V2DMeshObject clone = (V2DMeshObject)base.Clone();
            clone.MeshLines = MeshLines.ConvertAll(l => new Line2(new Brivelin.CyMath.Vector2(l.p1), new Brivelin.CyMath.Vector2(l.p2)));
            return clone;
        }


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
