// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct.Lib3D
{
	[Serializable]
	public class RayXYZArray : List<RayXYZ>
	{
		public virtual RayXYZArray Rays { get { return this; } }

		/// <summary>The ray at the index.</summary>
		public virtual RayXYZ Item(int int32)
		{
			return this[int32];
		}

		/// <summary>The index of <paramref name="item"/> when it is a ray of this array, else -1.</summary>
		public int IndexOf(object item)
		{
			RayXYZ ray = item as RayXYZ;
			return ray != null ? base.IndexOf(ray) : -1;
		}
	}
}
