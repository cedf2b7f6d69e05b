// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A list of 2D drawing objects.
	/// </summary>
	public class V2DObjectList : List<V2DObject>
	{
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
