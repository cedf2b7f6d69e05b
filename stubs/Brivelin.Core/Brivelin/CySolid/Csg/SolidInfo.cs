// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CySolid.Csg
{
	/// <summary>What building a node's solid found out about it: its bounds.</summary>
	[Serializable]
	public class SolidInfo
	{
		public SolidInfo(BoundingBox bounds)
		{
			Bounds = bounds;
		}

		public BoundingBox Bounds { get; private set; }
	}
}
