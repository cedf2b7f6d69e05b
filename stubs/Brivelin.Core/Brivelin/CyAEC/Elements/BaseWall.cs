// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A wall: its centre line, thickness and height. Its two sides lie half the thickness to either
	/// side of the centre line (external to the right of the line's direction), one segment each;
	/// the faces of a side are its segments raised to the wall's height.
	/// </summary>
	public class BaseWall : AECElement
	{
		public virtual BaseLayoutProperties LayoutProps { get; set; }
		public virtual dynamic CenterLine { get; set; }
		public virtual dynamic Props { get; set; }
		public virtual dynamic Height { get; set; }
		public virtual double Thickness { get; set; }

		/// <summary>The centre line, when it is set as a 3D line.</summary>
		private Line3 Axis
		{
			get { return CenterLine as Line3; }
		}

		private double HeightValue
		{
			get { return Height == null ? 0.0 : (double)Height; }
		}

		/// <summary>The length of the centre line.</summary>
		public virtual double Length
		{
			get { return Axis != null ? Axis.Length : 0.0; }
		}

		/// <summary>The story the wall stands in.</summary>
		public virtual BStory ParentStory
		{
			get
			{
				IBaseObject parent = Parent;
				while (parent != null && !(parent is BStory))
					parent = parent.Parent;
				return parent as BStory;
			}
		}

		/// <summary>The external and the internal side.</summary>
		public virtual List<WallSide> WallSides
		{
			get
			{
				var sides = new List<WallSide>();
				Line3 axis = Axis;
				if (axis == null || Length <= 0.0)
					return sides;
				Vector3 direction = Vector3.Normalize(axis.p2 - axis.p1);
				var right = new Vector3(direction.y, -direction.x, 0.0);
				foreach (WallFaceLocation location in new[] { WallFaceLocation.External, WallFaceLocation.Internal })
				{
					Vector3 normal = location == WallFaceLocation.External ? right : right * -1.0;
					Vector3 offset = normal * (Thickness / 2.0);
					var side = new WallSide(location, normal);
					side.Segments.Add(new WallSegment(new Vector2((axis.p1 + offset).x, (axis.p1 + offset).y), new Vector2((axis.p2 + offset).x, (axis.p2 + offset).y), HeightValue));
					sides.Add(side);
				}
				return sides;
			}
		}

		/// <summary>The wall's outline in plan.</summary>
		public virtual Poly2 TopViewEdges
		{
			get
			{
				var points = new List<Vector2>();
				foreach (WallSide side in WallSides)
					foreach (WallSegment segment in side.Segments)
					{
						points.Add(segment.p1);
						points.Add(segment.p2);
					}
				if (points.Count == 4)
					points.Reverse(2, 2);
				return new Poly2(points);
			}
		}

		/// <summary>The segments of both sides (those facing rooms among them).</summary>
		public virtual List<WallSegment> GetRoomSegments()
		{
			var segments = new List<WallSegment>();
			foreach (WallSide side in WallSides)
				segments.AddRange(side.Segments);
			return segments;
		}

		/// <summary>The face of a segment: the segment raised from the wall's foot to its height.</summary>
		public virtual Poly3Ex GetWallSegmentFacePoly(WallSegment segment, bool roomSide)
		{
			double z = Parent != null ? Parent.Level : 0.0;
			return new Poly3Ex(new Poly3(new[]
			{
				new Vector3(segment.p1, z), new Vector3(segment.p2, z),
				new Vector3(segment.p2, z + segment.Height), new Vector3(segment.p1, z + segment.Height)
			}));
		}

		/// <summary>The faces of a side (the layer and the flags change nothing in the stand-in).</summary>
		public virtual Poly3ExList GetWallSideFacePolys(WallFaceLocation location, int layerIndex, bool inverted, bool withOpenings)
		{
			var faces = new Poly3ExList();
			foreach (WallSide side in WallSides)
				if (side.Location == location)
					foreach (WallSegment segment in side.Segments)
						faces.Add(GetWallSegmentFacePoly(segment, false));
			return faces;
		}

		/// <summary>The faces of the side at the position <paramref name="sideIndex"/> of <see cref="WallSides"/>.</summary>
		public virtual Poly3ExList GetWallSideFacePolys(int sideIndex, int layerIndex, bool inverted, bool withOpenings)
		{
			List<WallSide> sides = WallSides;
			return sideIndex >= 0 && sideIndex < sides.Count
				? GetWallSideFacePolys(sides[sideIndex].Location, layerIndex, inverted, withOpenings)
				: new Poly3ExList();
		}

		/// <summary>The walls of the story above (or below) whose outlines overlap this wall's in plan.</summary>
		public virtual List<BaseWall> GetWallsFromAdjacentStory(object filter, bool above, bool overlapping)
		{
			var walls = new List<BaseWall>();
			BStory story = ParentStory;
			if (story == null || story.Building == null)
				return walls;
			List<BStory> stories = story.Building.Stories;
			int index = stories.IndexOf(story) + (above ? 1 : -1);
			if (index < 0 || index >= stories.Count)
				return walls;
			BBox2 box = TopViewEdges.GetBBox();
			foreach (BaseWall wall in FindWalls(stories[index]))
			{
				BBox2 other = wall.TopViewEdges.GetBBox();
				if (!box.IsEmpty && !other.IsEmpty && box.min.x <= other.max.x && other.min.x <= box.max.x && box.min.y <= other.max.y && other.min.y <= box.max.y)
					walls.Add(wall);
			}
			return walls;
		}

		private static IEnumerable<BaseWall> FindWalls(IBaseObject parent)
		{
			foreach (IBaseObject child in parent.BaseObjectList)
			{
				if (child is BaseWall)
					yield return (BaseWall)child;
				foreach (BaseWall wall in FindWalls(child))
					yield return wall;
			}
		}

		/// <summary>The wall's volume: length by thickness by height.</summary>
		public virtual double GetVolume()
		{
			return Length * Thickness * HeightValue;
		}

		/// <summary>Rebuilding the wall's geometry is the CAD engine's work: nothing to do in the stand-in.</summary>
		public virtual void Rebuild(bool createUndo, bool notify)
		{
		}
	}
}
