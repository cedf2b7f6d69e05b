// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Vector3"/>.
	/// </summary>
	[Serializable]
	public class Vector3List : BaseList<Vector3>
	{
		public Vector3List() { }

		public Vector3List(int capacity) : base(capacity) { }

		public Vector3List(IEnumerable<Vector3> collection) : base(collection) { }

		/// <summary>The index of the first point near <paramref name="point"/> (when <paramref name="near"/>) or the same point; -1 if none.</summary>
		public int IndexOf(Vector3 point, bool near)
		{
			return near ? FindIndex(p => p.NearEqual(point)) : IndexOf(point);
		}

		/// <summary>Appends all points of <paramref name="points"/>, starting at <paramref name="startIndex"/> and wrapping round.</summary>
		public void AddRange(Vector3List points, int startIndex)
		{
			for (int i = 0; i < points.Count; i++)
			{
				Add(points[(startIndex + i) % points.Count]);
			}
		}

		/// <summary>Removes points that lie on the straight line between their neighbours (and repeated points).</summary>
		public void RemoveColinearPoints(bool closed)
		{
			for (int i = Count - 1; i >= 0 && Count > 2; i--)
			{
				if (!closed && (i == 0 || i == Count - 1))
				{
					continue;
				}
				Vector3 previous = this[(i + Count - 1) % Count];
				Vector3 next = this[(i + 1) % Count];
				if (Vector3.CrossProduct(this[i] - previous, next - this[i]).Length < 1e-9)
				{
					RemoveAt(i);
				}
			}
		}

		/// <summary>The point of the list nearest to the point, null for an empty list.</summary>
		public Vector3 GetNearestPoint(Vector3 point)
		{
			Vector3 nearest = null;
			double distance = double.MaxValue;
			foreach (Vector3 candidate in this)
			{
				double d = candidate.GetDistanceTo(point);
				if (d < distance)
				{
					distance = d;
					nearest = candidate;
				}
			}
			return nearest;
		}
	}
}
