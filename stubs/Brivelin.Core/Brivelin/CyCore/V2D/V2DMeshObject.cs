// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath.Geo2D;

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
        /// The edges of the node's faces (those of its children too) seen from above: each point is
        /// taken to the world by its node's transformation, then by the given matrix.
        /// </summary>
        public V2DMeshObject(Brivelin.CyVisu.Public.ISceneNode node, Brivelin.CyMath.Vector3 position, Brivelin.CyMath.Matrix4 transform, LineProperties lineProps, V2DObjectBehaviorFlags flags, RepresentationFlags representation)
            : this(new Line2[0], lineProps)
        {
            Flags = flags;
            AddFaceEdges(node, transform);
        }

        /// <summary>The node's face edges seen from where the representation says (from above).</summary>
        public V2DMeshObject(Brivelin.CyVisu.Public.ISceneNode node, Brivelin.CyMath.Vector3 position, Brivelin.CyMath.Matrix4 transform, LineProperties lineProps, V2DObjectBehaviorFlags flags, Representation2D representation)
            : this(node, position, transform, lineProps, flags, RepresentationFlags.Contour3DObjects)
        {
        }

        public V2DObjectBehaviorFlags Flags { get; private set; }


        private void AddFaceEdges(Brivelin.CyVisu.Public.ISceneNode node, Brivelin.CyMath.Matrix4 transform)
        {
            if (node == null)
                return;
            var geometry = node as Brivelin.CyVisu.SceneGraph.GeometryNode;
            if (geometry != null)
            {
                Brivelin.CyMath.Matrix4 toView = geometry.WorldTransform.Matrix * transform;
                for (int f = 0; f < geometry.FaceCount; f++)
                {
                    int i0 = 0, i1 = 0, i2 = 0;
                    geometry.GetFace(f, ref i0, ref i1, ref i2);
                    int[] corners = { i0, i1, i2 };
                    for (int k = 0; k < 3; k++)
                    {
                        var a = new Brivelin.CyMath.Vector3();
                        var b = new Brivelin.CyMath.Vector3();
                        geometry.GetVertex(corners[k], a);
                        geometry.GetVertex(corners[(k + 1) % 3], b);
                        MeshLines.Add(new Line2(new Brivelin.CyMath.Vector2(toView.MultPoint(a)), new Brivelin.CyMath.Vector2(toView.MultPoint(b))));
                    }
                }
            }
            for (int i = 0; i < node.ChildCount; i++)
                AddFaceEdges(node.GetChild(i), transform);
        }

        public List<Line2> MeshLines { get; private set; }

        public override V2DObject Clone()
        {
            V2DMeshObject clone = (V2DMeshObject)base.Clone();
            clone.MeshLines = MeshLines.ConvertAll(l => new Line2(new Brivelin.CyMath.Vector2(l.p1), new Brivelin.CyMath.Vector2(l.p2)));
            return clone;
        }

        public override void Transform(Brivelin.CyMath.Matrix4 matrix)
        {
            foreach (Line2 line in MeshLines)
            {
                line.p1 = new Brivelin.CyMath.Vector2(matrix.MultPoint(new Brivelin.CyMath.Vector3(line.p1)));
                line.p2 = new Brivelin.CyMath.Vector2(matrix.MultPoint(new Brivelin.CyMath.Vector3(line.p2)));
            }
        }

        public override V2DBoundingBox GetBoundingBox()
        {
            return V2DMultiLines.LineBounds(MeshLines);
        }
    }
}
