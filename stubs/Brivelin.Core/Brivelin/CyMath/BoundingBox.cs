// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Axis-aligned bounds given by their minimum and maximum corner.
	/// </summary>
	[Serializable]
	public class BoundingBox : IBounds
	{
		private Vector3 min;
		private Vector3 max;

		public BoundingBox()
		{
			min = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
			max = new Vector3(double.MinValue, double.MinValue, double.MinValue);
		}

		public BoundingBox(Vector3 min, Vector3 max)
		{
			this.min = new Vector3(min);
			this.max = new Vector3(max);
		}

		public Vector3 Min { get { return min; } }

		public Vector3 Max { get { return max; } }

		public bool IsEmpty { get { return min.x > max.x; } }

		public bool IntersectsBounds(IBounds bounds)
		{
			BoundingBox box = bounds as BoundingBox;
			if (box == null || IsEmpty || box.IsEmpty)
			{
				return false;
			}
			return min.x <= box.max.x && max.x >= box.min.x && min.y <= box.max.y && max.y >= box.min.y
				&& min.z <= box.max.z && max.z >= box.min.z;
		}
	}
}
