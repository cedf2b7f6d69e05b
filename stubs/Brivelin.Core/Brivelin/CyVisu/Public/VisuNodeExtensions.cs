// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
    /// <summary>The scene nodes' members in the forms the tools' cursors call them.</summary>
    public static class VisuNodeExtensions
    {
        /// <summary>Adds a vertex at the point with the texture coordinate.</summary>
        public static void AddVertex(this IGeometryNode node, Vector3 point, Vector2 uv)
        {
            node.AddVertex(point.x, point.y, point.z, uv.x, uv.y);
        }

        public static void GetFace(this IDisplayList list, int index, out int i0, out int i1, out int i2)
        {
            i0 = i1 = i2 = 0;
            list.GetFace(index, ref i0, ref i1, ref i2);
        }
    }
}
