// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Vector2"/>.
	/// </summary>
	[Serializable]
	public class Vector2List : BaseList<Vector2>
	{
		public Vector2List() { }

		public Vector2List(int capacity) : base(capacity) { }

		public Vector2List(IEnumerable<Vector2> collection) : base(collection) { }

		/// <summary>Removes each point that lies near an earlier one.</summary>
		public void RemoveDuplicates()
		{
			for (int i = Count - 1; i > 0; i--)
			{
				for (int j = 0; j < i; j++)
				{
					if (this[i].NearEqual(this[j]))
					{
						RemoveAt(i);
						break;
					}
				}
			}
		}

		/// <summary>The point of the list nearest to the point, null for an empty list.</summary>
		public Vector2 GetNearestPoint(Vector2 point)
		{
			Vector2 nearest = null;
			double distance = double.MaxValue;
			foreach (Vector2 candidate in this)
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
