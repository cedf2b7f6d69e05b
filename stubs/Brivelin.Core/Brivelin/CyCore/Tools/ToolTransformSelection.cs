// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Moves, copies, rotates or mirrors the selected objects with points taken from the view:
    /// move/copy: base point, target point; rotate: centre, reference point, target point (about the axis);
    /// mirror: two points of the mirror line (a plane through them, parallel to the z axis), or one point.
    /// </summary>
    public class ToolTransformSelection : Tool
    {
        public enum TransformKind
        {
            Move,
            Rotate,
            Mirror,
            MirrorAtPoint,
        }

        private readonly TransformKind m_kind;
        private readonly AxisType m_axis;
        private readonly bool m_copy;

        public ToolTransformSelection(Document doc, TransformKind kind, AxisType axis, bool copy, string undoText)
            : base(doc, null, undoText)
        {
            m_kind = kind;
            m_axis = axis;
            m_copy = copy;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            int needed = m_kind == TransformKind.Rotate ? 3 : m_kind == TransformKind.MirrorAtPoint ? 1 : 2;
            if (Points.Count < needed)
            {
                return Result.Continue;
            }
            Matrix4 matrix = GetMatrix();
            if (matrix == null)
            {
                return Result.Abort;
            }
            Document.TransformSelection(matrix, m_copy, UndoText);
            // A copy tool goes on placing further copies from the same base point.
            if (m_copy && m_kind == TransformKind.Move)
            {
                return Result.CompleteNew;
            }
            // Its one step is done: the tool ends (a finished tool stays otherwise).
            document.ToolStack.Pop(Result.Finished);
            return Result.Finished;
        }

        /// <summary>After a copy the base point stays, so that each further point places one more copy.</summary>
        public override void Restart()
        {
            Vector3 basePoint = Points[0];
            base.Restart();
            Points.Add(basePoint);
        }

        private Matrix4 GetMatrix()
        {
            Vector3 p0 = Points[0];
            if (m_kind == TransformKind.MirrorAtPoint)
            {
                // Mirroring at a point of the plan is the half turn about the vertical through it.
                return Matrix4.Rotation(p0, new Vector3(0, 0, 1), Math.PI);
            }
            Vector3 p1 = Points[1];
            switch (m_kind)
            {
                case TransformKind.Move:
                    return Matrix4.Translation(p1.x - p0.x, p1.y - p0.y, p1.z - p0.z);
                case TransformKind.Rotate:
                {
                    Vector3 p2 = Points[2];
                    Vector3 axis = m_axis == AxisType.X ? new Vector3(1, 0, 0)
                                 : m_axis == AxisType.Y ? new Vector3(0, 1, 0) : new Vector3(0, 0, 1);
                    Vector3 a = Project(p1.Subtracted(p0), axis);
                    Vector3 b = Project(p2.Subtracted(p0), axis);
                    if (a.Length < Util.Epsilon || b.Length < Util.Epsilon)
                    {
                        return null;
                    }
                    double angle = Math.Atan2(Dot(Cross(a, b), axis), Dot(a, b));
                    return Matrix4.Rotation(p0, axis, -angle);
                }
                default:
                {
                    double dx = p1.x - p0.x;
                    double dy = p1.y - p0.y;
                    double length = Math.Sqrt(dx * dx + dy * dy);
                    if (length < Util.Epsilon)
                    {
                        return null;
                    }
                    // Reflection about the vertical plane through p0 and p1: v' = v - 2 (n.v) n.
                    double nx = -dy / length;
                    double ny = dx / length;
                    var reflection = new Matrix4(new Matrix34(1 - 2 * nx * nx, -2 * nx * ny, 0,
                                                              -2 * nx * ny, 1 - 2 * ny * ny, 0,
                                                              0, 0, 1,
                                                              0, 0, 0));
                    // Row-vector convention: the left factor applies first.
                    return Matrix4.Translation(p0.Inverted()) * reflection * Matrix4.Translation(p0);
                }
            }
        }

        private static Vector3 Project(Vector3 v, Vector3 axis)
        {
            double d = Dot(v, axis);
            return new Vector3(v.x - d * axis.x, v.y - d * axis.y, v.z - d * axis.z);
        }

        private static double Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }
}
