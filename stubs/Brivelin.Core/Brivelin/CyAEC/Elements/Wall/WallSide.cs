// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>One face of a wall: the wall's centre line moved by half its thickness to that side (the outside to the right of the line's direction).</summary>
	public class WallSide
	{
		private readonly Line3 line;
		private readonly WallSideType type;

		public WallSide(Line3 centerLine, double thickness, WallSideType type)
		{
			this.type = type;
			Vector3 offset = OutsideNormal(centerLine) * (type == WallSideType.Outside ? thickness / 2.0 : -thickness / 2.0);
			line = new Line3(centerLine.p1 + offset, centerLine.p2 + offset);
		}

		/// <summary>The face's line in plan.</summary>
		public Line3 Line
		{
			get { return line; }
		}

		/// <summary>The direction of the face (that of the wall's centre line).</summary>
		public Vector3 Direction
		{
			get { return line.p2 - line.p1; }
		}

		/// <summary>The face's horizontal normal, pointing away from the wall.</summary>
		public Vector3 GetNormal()
		{
			Vector3 outside = OutsideNormal(line);
			return type == WallSideType.Outside ? outside : outside * -1.0;
		}

		private static Vector3 OutsideNormal(Line3 l)
		{
			Vector3 d = l.p2 - l.p1;
			double length = System.Math.Sqrt(d.x * d.x + d.y * d.y);
			return length > 0.0 ? new Vector3(d.y / length, -d.x / length, 0.0) : new Vector3();
		}

		/// <summary>The stretches of the face in plan: the whole face, one segment, in the stand-in.</summary>
		public virtual List<WallSegment> Segments { get; set; } = new List<WallSegment>();

		/// <summary>The side of the wall the face lies on.</summary>
		public WallSideType Type
		{
			get { return type; }
		}

		/// <summary>The side of the wall the face lies on (outside: external).</summary>
		public WallFaceLocation Location
		{
			get { return type == WallSideType.Outside ? WallFaceLocation.External : WallFaceLocation.Internal; }
		}

		public WallSegment FirstSegment
		{
			get { return Segments.Count > 0 ? Segments[0] : null; }
		}

		public WallSegment LastSegment
		{
			get { return Segments.Count > 0 ? Segments[Segments.Count - 1] : null; }
		}

		/// <summary>Whether the face looks outside: none of its segments faces a room.</summary>
		public bool IsOutside()
		{
			foreach (WallSegment segment in Segments)
				if (segment.IsInside)
					return false;
			return true;
		}
	}
}
