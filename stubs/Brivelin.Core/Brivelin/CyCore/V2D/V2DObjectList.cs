// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A list of 2D drawing objects.
	/// </summary>
	public class V2DObjectList : List<V2DObject>
	{
		public V2DObjectList() { }

		public V2DObjectList(int capacity) : base(capacity) { }


		/// <summary>A new list of the same objects.</summary>
		public V2DObjectCollList Copy()
		{
			V2DObjectCollList copy = new V2DObjectCollList();
			copy.AddRange(this);
			return copy;
		}

		/// <summary>
		/// The box around all objects of the list, or null when none has an extent.
		/// </summary>
		public void Transform(Matrix4 matrix)
		{
			foreach (V2DObject v2dObject in this)
				v2dObject.Transform(matrix);
		}

		/// <summary>A list of copies of the objects.</summary>
		public object Clone()
		{
			V2DObjectCollList copy = new V2DObjectCollList();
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
