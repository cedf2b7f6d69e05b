// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
    /// <summary>The 2D objects of a base object.</summary>
    [System.Serializable]
    public class V2DObjectCollList : List<V2DObject>
    {
        public V2DObjectCollList()
        {
        }

        public V2DObjectCollList(IEnumerable<V2DObject> source)
        {
            AddRange(source);
        }

        /// <summary>A new list of the same objects.</summary>
        public V2DObjectCollList Copy()
        {
            V2DObjectCollList copy = new V2DObjectCollList();
            copy.AddRange(this);
            return copy;
        }

        /// <summary>Transforms each object of the list.</summary>
        public void Transform(Matrix4 matrix)
        {
            foreach (V2DObject v2dObject in this)
                v2dObject.Transform(matrix);
        }

        /// <summary>A list of copies of the objects (a V2DObjectList, as the parts cast it).</summary>
        public object Clone()
        {
            V2DObjectList copy = new V2DObjectList();
            foreach (V2DObject item in this)
                copy.Add(item.Clone());
            return copy;
        }

        public void Translate(double dx, double dy)
        {
            Transform(Matrix4.Translation(dx, dy, 0.0));
        }

        public void Translate(Vector2 delta)
        {
            Transform(Matrix4.Translation(new Vector3(delta)));
        }

        /// <summary>Drops the objects that lie wholly outside the square [min, max].</summary>
        public void ClipBounds(double min, double max)
        {
            RemoveAll(o =>
            {
                V2DBoundingBox box = o.GetBoundingBox();
                return box != null && (box.MaxX < min || box.MinX > max || box.MaxY < min || box.MinY > max);
            });
        }

        /// <summary>The box of the objects (the outline is what this stand-in computes); null when they have none.</summary>
        public V2DBoundingBox GetDrawingRect(IView view, object graphics, GetDrawingRectFlags flags)
        {
            return GetBoundingBox();
        }

        public V2DBoundingBox GetBoundingBox()
        {
            V2DBoundingBox result = null;
            foreach (V2DObject item in this)
            {
                V2DBoundingBox box = item.GetBoundingBox();
                if (box != null)
                    result = result == null ? box : result.Union(box);
            }
            return result;
        }
    }
}
