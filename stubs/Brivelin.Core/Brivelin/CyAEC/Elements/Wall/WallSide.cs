// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>One face of a wall: its side, its segments in plan and its horizontal normal.</summary>
	public class WallSide
	{
		public WallSide(WallFaceLocation location, Vector3 normal)
		{
			Location = location;
			Normal = normal;
		}

		public WallFaceLocation Location { get; private set; }

		public Vector3 Normal { get; private set; }

		public List<WallSegment> Segments { get; } = new List<WallSegment>();

		public WallSegment FirstSegment
		{
			get { return Segments.Count > 0 ? Segments[0] : null; }
		}

		public WallSegment LastSegment
		{
			get { return Segments.Count > 0 ? Segments[Segments.Count - 1] : null; }
		}

		/// <summary>The face's horizontal normal, pointing away from the wall.</summary>
		public Vector3 GetNormal()
		{
			return new Vector3(Normal);
		}

		/// <summary>Whether the side faces the outside: none of its segments faces a room.</summary>
		public bool IsOutside()
		{
			foreach (WallSegment segment in Segments)
				if (segment.IsInside)
					return false;
			return true;
		}
	}
}
