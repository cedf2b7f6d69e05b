// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A polygon (or polyline when not closed) in the plane.
	/// </summary>
	[Serializable]
	public class Poly2 : ICloneable
	{
		private Vector2List points = new Vector2List();
		private bool closed = true;
		[NonSerialized]
		private object tag;

		public Poly2() { }

		/// <summary>An empty polygon with room for <paramref name="capacity"/> points (its callers then add them).</summary>
		public Poly2(int capacity, bool closed)
		{
			points.Capacity = capacity;
			this.closed = closed;
		}

		public Poly2(IEnumerable<Vector2> points)
		{
			foreach (Vector2 p in points)
			{
				this.points.Add(new Vector2(p));
			}
		}

		public Poly2(Poly2 source) : this(source.points)
		{
			closed = source.closed;
		}

		/// <summary>The projection of a 3D polygon onto a plane (XY: drops z, XZ: drops y, YZ/X: drops x).</summary>
		/// <summary>The projection onto the plane that <paramref name="axis"/> names (X: along x, Y: along y, else XY).</summary>
		public Poly2(Poly3 poly, AxisType axis)
			: this(poly, axis == AxisType.X ? Util.AxisType.X : axis == AxisType.Y ? Util.AxisType.Y : Util.AxisType.XY)
		{
		}

		/// <remarks>Y gives the plan (x and y), as its callers read it: the plan outlines of foundations and solar areas.</remarks>
		public Poly2(Poly3 poly, Util.AxisType axis)
		{
			foreach (Vector3 p in poly.Points)
			{
				switch (axis)
				{
					case Util.AxisType.X:
						points.Add(new Vector2(p.y, p.z));
						break;
					default:
						points.Add(new Vector2(p.x, p.y));
						break;
				}
			}
			closed = poly.Closed;
		}

		public void CopyValuesFrom(Poly2 source)
		{
			points = new Vector2List();
			foreach (Vector2 p in source.points)
				points.Add(new Vector2(p));
			closed = source.closed;
		}

		public void Scale(double sx, double sy)
		{
			foreach (Vector2 p in points)
			{
				p.x *= sx;
				p.y *= sy;
			}
		}

		public Vector2List Points
		{
			get { return points; }
			set { points = value; }
		}

		public bool Closed
		{
			get { return closed; }
			set { closed = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public int Count { get { return points.Count; } }

		public int PointCount { get { return points.Count; } }

		public Vector2 this[int index]
		{
			get { return points[index]; }
			set { points[index] = value; }
		}

		public bool IsValid { get { return points.Count >= (closed ? 3 : 2); } }

		public object Clone() { return new Poly2(this); }

		public void AddPoint(Vector2 p) { points.Add(p); }

		public void AddPoint(double x, double y) { points.Add(new Vector2(x, y)); }

		/// <summary>The signed area: positive for counter-clockwise point order.</summary>
		public double SignedArea
		{
			get
			{
				double sum = 0.0;
				for (int i = 0; i < points.Count; i++)
				{
					Vector2 a = points[i];
					Vector2 b = points[(i + 1) % points.Count];
					sum += a.x * b.y - b.x * a.y;
				}
				return 0.5 * sum;
			}
		}

		public double Area { get { return Math.Abs(SignedArea); } }

		/// <summary>
		/// The point order: Positive is counter-clockwise. Setting it reverses the points where they run
		/// the other way.
		/// </summary>
		public Util.WindingRule Winding
		{
			get { return SignedArea >= 0.0 ? Util.WindingRule.Positive : Util.WindingRule.Clockwise; }
			set
			{
				bool ccw = value == Util.WindingRule.Positive || value == Util.WindingRule.CCW || value == Util.WindingRule.CounterClockwise;
				bool cw = value == Util.WindingRule.Clockwise;
				if ((ccw && SignedArea < 0.0) || (cw && SignedArea > 0.0))
				{
					Revert();
				}
			}
		}

		public void Revert() { points.Reverse(); }

		/// <summary>Turns all points about <paramref name="center"/> by <paramref name="angle"/> (radians).</summary>
		public void Rotate(Vector2 center, double angle)
		{
			foreach (Vector2 p in points)
			{
				p.Rotate(center, angle);
			}
		}

		/// <summary>The centre of gravity of the enclosed area (the mean of the points when it has none).</summary>
		public Vector2 GetCentroid()
		{
			double area = SignedArea;
			if (Math.Abs(area) < 1e-12)
			{
				Vector2 mean = new Vector2();
				foreach (Vector2 p in points)
				{
					mean = mean + p;
				}
				return points.Count > 0 ? mean / points.Count : mean;
			}
			double cx = 0.0, cy = 0.0;
			for (int i = 0; i < points.Count; i++)
			{
				Vector2 a = points[i];
				Vector2 b = points[(i + 1) % points.Count];
				double f = a.x * b.y - b.x * a.y;
				cx += (a.x + b.x) * f;
				cy += (a.y + b.y) * f;
			}
			return new Vector2(cx / (6.0 * area), cy / (6.0 * area));
		}

		public BBox2 GetBBox() { return new BBox2(points); }

		public Vector2 FirstPoint { get { return points[0]; } }

		public Vector2 LastPoint { get { return points[points.Count - 1]; } }

		/// <summary>The edges in order (the closing edge too for a closed polygon).</summary>
		public Line2List GetEdges()
		{
			Line2List edges = new Line2List();
			int count = closed ? points.Count : points.Count - 1;
			for (int i = 0; i < count; i++)
				edges.Add(GetEdge(i));
			return edges;
		}

		/// <summary>
		/// Moves every edge parallel by the distance (to the side CreateParallel moves a line to);
		/// each point becomes the intersection of its two moved edges. False when it cannot be done.
		/// </summary>
		public bool MoveEdgesParallel(double distance)
		{
			return MoveEdgesParallel(i => distance);
		}

		private bool MoveEdgesParallel(Func<int, double> distanceOfEdge)
		{
			if (points.Count < 2)
				return false;
			Line2List edges = GetEdges();
			Line2List moved = new Line2List();
			for (int e = 0; e < edges.Count; e++)
			{
				if (edges[e].Length < Util.Epsilon)
					return false;
				moved.Add(edges[e].CreateParallel(distanceOfEdge(e)));
			}
			int n = points.Count;
			Vector2[] result = new Vector2[n];
			for (int i = 0; i < n; i++)
			{
				Line2 before = i > 0 ? moved[i - 1] : (closed ? moved[moved.Count - 1] : null);
				Line2 after = i < moved.Count ? moved[i] : null;
				if (before == null)
					result[i] = after.p1;
				else if (after == null)
					result[i] = before.p2;
				else
				{
					IntersectionResult hit = before.Intersection(after);
					result[i] = hit.Intersection2 != null ? hit.Intersection2 : after.p1;
				}
			}
			points.Clear();
			points.AddRange(result);
			return true;
		}

		/// <summary>Moves every edge outwards (inwards for a negative distance) by the distance.</summary>
		public bool Inflate(double distance)
		{
			return MoveEdgesParallel(SignedArea > 0 ? distance : -distance);
		}

		public Line2 GetEdge(int index) { return new Line2(points[index], points[(index + 1) % points.Count]); }

		public void Translate(Vector2 delta)
		{
			Translate(delta.x, delta.y);
		}

		/// <summary>The mean of the points.</summary>
		public Vector2 GetCenter()
		{
			Vector2 c = new Vector2();
			if (points.Count == 0)
			{
				return c;
			}
			foreach (Vector2 p in points)
			{
				c = new Vector2(c.x + p.x, c.y + p.y);
			}
			return new Vector2(c.x / points.Count, c.y / points.Count);
		}

		public void Translate(double dx, double dy)
		{
			foreach (Vector2 p in points)
			{
				p.Translate(dx, dy);
			}
		}

		/// <summary>Point in polygon by the crossing rule.</summary>
		/// <summary>Whether every point of this polygon lies inside <paramref name="poly"/> seen from above.</summary>
		public bool IsInside(Poly3 poly)
		{
			Poly2 outline = new Poly2(poly, Util.AxisType.Z);
			foreach (Vector2 p in points)
				if (!outline.IsPointInside(p))
					return false;
			return points.Count > 0;
		}

		/// <summary>Whether the edges of this polygon cross those of <paramref name="poly"/> seen from above.</summary>
		public bool IsIntersecting(Poly3 poly)
		{
			return IsIntersecting(new Poly2(poly, Util.AxisType.Z));
		}

		/// <summary>Whether the edges of this polygon cross those of <paramref name="poly"/>.</summary>
		public bool IsIntersecting(Poly2 poly)
		{
			Line2List others = poly.GetEdges();

			foreach (Line2 edge in GetEdges())
				foreach (Line2 other in others)
				{
					IntersectionResult hit = edge.Intersection(other);
					if (hit.IsIntersecting && hit.LambdaA >= 0.0 && hit.LambdaA <= 1.0 && hit.LambdaB >= 0.0 && hit.LambdaB <= 1.0)
						return true;
				}
			return false;
		}

		public bool IsPointInside(Vector2 p)
		{
			bool inside = false;
			for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
			{
				Vector2 a = points[i];
				Vector2 b = points[j];
				if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
				{
					inside = !inside;
				}
			}
			return inside;
		}

		/// <summary>A rectangle width x height with its first corner at the origin (counter-clockwise).</summary>
		public static Poly2 CreateShapeRectangular(double width, double height)
		{
			Poly2 poly = new Poly2();
			poly.AddPoint(0, 0);
			poly.AddPoint(width, 0);
			poly.AddPoint(width, height);
			poly.AddPoint(0, height);
			return poly;
		}

		/// <summary>Whether the point lies inside; with <paramref name="onEdgeInside"/> a point on an edge counts as inside, else as outside (<paramref name="boolean2"/>: the engine's further option, not needed here).</summary>
		public virtual bool IsPointInside(Vector2 vector2, bool onEdgeInside, bool boolean2)
		{
			for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
				if (Math.Abs(new Line2(points[j], points[i]).GetDistanceTo(vector2)) < Util.Epsilon)
					return onEdgeInside;
			return IsPointInside(vector2);
		}

		/// <summary>Moves each point (taken at z 0) by the matrix; keeps x and y.</summary>
		public virtual void Transform(Matrix4 matrix)
		{
			Transform(matrix.GetMatrix34());
		}

		/// <summary>Moves each point (taken at z 0) by the matrix; keeps x and y.</summary>
		public virtual void Transform(Matrix34 m)
		{
			foreach (Vector2 p in Points)
			{
				Vector3 q = m.MultPoint(p.x, p.y, 0.0);
				p.x = q.x;
				p.y = q.y;
			}
		}

		/// <summary>Removes each point that repeats the one before it (for a closed polygon the last that repeats the first too).</summary>
		public virtual void RemoveDuplicates()
		{
			for (int i = points.Count - 1; i >= 0 && points.Count > 1; i--)
			{
				int next = (i + 1) % points.Count;
				if ((closed || next != 0) && points[i].NearEqual(points[next]))
					points.RemoveAt(i);
			}
		}

		/// <summary>Removes repeated points and points on a straight line between their neighbours.</summary>
		public virtual void RemoveUnnecessaryPoints()
		{
			RemoveDuplicates();
			for (int i = points.Count - 1; i >= 0 && points.Count > 3; i--)
			{
				if (!closed && (i == 0 || i == points.Count - 1))
					continue;
				Vector2 prev = points[(i + points.Count - 1) % points.Count];
				Vector2 next = points[(i + 1) % points.Count];
				Vector2 a = points[i] - prev;
				Vector2 b = next - points[i];
				if (Math.Abs(a.x * b.y - a.y * b.x) < 1e-9)
					points.RemoveAt(i);
			}
		}

		/// <summary>Whether any point of <paramref name="poly"/> lies inside this polygon.</summary>
		public virtual bool IsAnyPointInside(Poly2 poly)
		{
			foreach (Vector2 p in poly.Points)
			{
				if (IsPointInside(p))
					return true;
			}
			return false;
		}

		/// <summary>Moves each edge outwards by its own distance (edge i by overhangList[i], a missing entry 0); each point becomes the intersection of its two moved edges.</summary>
		public virtual void MoveEdgesParallelEx(double[] overhangList)
		{
			double side = SignedArea > 0 ? 1.0 : -1.0;
			MoveEdgesParallel(i => overhangList != null && i < overhangList.Length ? side * overhangList[i] : 0.0);
		}

		/// <summary>The pieces of the line inside (or outside) the polygon.</summary>
		public virtual Line2List CreateClippedLines(Line2 line2, bool inside)
		{
			Line2List lines = new Line2List();
			lines.Add(line2);
			return CreateClippedLines(lines, inside);
		}

		/// <summary>The pieces of the lines inside (or outside) the polygon.</summary>
		public Line2List CreateClippedLines(Line2List lines, bool inside)
		{
			Line2List edges = GetEdges();
			Line2List pieces = new Line2List();
			foreach (Line2 line in lines)
			{
				List<double> cuts = new List<double> { 0.0, 1.0 };
				foreach (Line2 edge in edges)
				{
					IntersectionResult hit = line.Intersection(edge);
					if (hit.IsIntersecting && hit.LambdaA > 0.0 && hit.LambdaA < 1.0 && hit.LambdaB >= 0.0 && hit.LambdaB <= 1.0)
						cuts.Add(hit.LambdaA);
				}
				cuts.Sort();
				for (int i = 0; i + 1 < cuts.Count; i++)
				{
					Vector2 a = line.p1 + (line.p2 - line.p1) * cuts[i];
					Vector2 b = line.p1 + (line.p2 - line.p1) * cuts[i + 1];
					if (a.GetDistanceTo(b) > 1e-9 && IsPointInside((a + b) * 0.5) == inside)
						pieces.Add(new Line2(a, b));
				}
			}
			return pieces;
		}
	}
}
