// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CySolid.Collections
{
	/// <summary>
	/// A list of <see cref="Solid"/>.
	/// </summary>
	[Serializable]
	public class SolidCollList : BaseList<Solid>
	{
		public SolidCollList() { }

		public SolidCollList(int capacity) : base(capacity) { }

		public SolidCollList(IEnumerable<Solid> collection) : base(collection) { }

		/// <summary>Disposes the solids and empties the list.</summary>
		public void ClearAndDispose()
		{
			ForEach(s => s.Dispose());
			Clear();
		}

		/// <summary>The bounds of all solids of the list.</summary>
		public IBounds GetBounds()
		{
			BoundingBox bounds = new BoundingBox();
			ForEach(s => bounds.AddBounds(s.GetBounds()));
			return bounds;
		}

		public void Translate(Vector3 v)
		{
			ForEach(s => s.Translate(v.x, v.y, v.z));
		}

		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			ForEach(s => s.Rotate(center, axis, angle));
		}
	}
}
