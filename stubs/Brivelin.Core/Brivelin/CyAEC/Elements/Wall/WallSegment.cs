// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>A stretch of a wall side in plan, with what it faces (a room, or nothing outside).</summary>
	public class WallSegment
	{
		public WallSegment(Vector2 p1, Vector2 p2, double height)
		{
			this.p1 = p1;
			this.p2 = p2;
			Height = height;
		}

		public Vector2 p1;

		public Vector2 p2;

		/// <summary>The height of the wall at the segment.</summary>
		public double Height { get; private set; }

		/// <summary>The object the segment faces: a room, or null.</summary>
		public object Reference { get; set; }

		/// <summary>Whether the segment faces the inside of the building.</summary>
		public bool IsInside
		{
			get { return Reference != null; }
		}

		public double Length
		{
			get { return p1.GetDistanceTo(p2); }
		}

		/// <summary>The area of the segment's face (openings are not cut out in the stand-in).</summary>
		public double GetArea(bool withDoors, bool withWindows)
		{
			return Length * Height;
		}
	}
}
