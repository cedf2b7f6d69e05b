// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Geo3D
{
	/// <summary>
	/// A polygon (or polyline when not closed) in 3D.
	/// </summary>
	[Serializable]
	public class Poly3 : ICloneable, IGeo3D
	{
		private Vector3List points = new Vector3List();
		private bool closed = true;
		[NonSerialized]
		private object tag;

		public Poly3() { }

		public Poly3(int capacity) { }

		public Vector3 FirstPoint { get { return points[0]; } }

		public Vector3 LastPoint { get { return points[points.Count - 1]; } }

		/// <summary>Takes the points and closedness of another polygon.</summary>
		public void CopyValuesFrom(Poly3 source)
		{
			points.Clear();
			foreach (Vector3 p in source.points)
				points.Add(new Vector3(p));
			closed = source.closed;
		}

		public Poly3(IEnumerable<Vector3> points)
		{
			foreach (Vector3 p in points)
			{
				this.points.Add(new Vector3(p));
			}
		}

		/// <summary>The 2D polygon lifted to the height <paramref name="z"/>.</summary>
		public Poly3(Poly2 poly, double z)
		{
			foreach (Vector2 p in poly.Points)
			{
				points.Add(new Vector3(p.x, p.y, z));
			}
			closed = poly.Closed;
		}

		public Poly3(Poly2 poly) : this(poly, 0.0) { }

		public Poly3(Poly3 source) : this(source.points)
		{
			closed = source.closed;
			tag = source.tag;
		}

		public Vector3List Points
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

		public Vector3 this[int index]
		{
			get { return points[index]; }
			set { points[index] = value; }
		}

		/// <summary>Valid: at least three points when closed, two when open.</summary>
		public bool IsValid { get { return points.Count >= (closed ? 3 : 2); } }

		public int EdgeCount
		{
			get
			{
				if (points.Count < 2)
				{
					return 0;
				}
				return closed ? points.Count : points.Count - 1;
			}
		}

		public object Clone() { return new Poly3(this); }

		public void AddPoint(Vector3 p) { points.Add(p); }

		public void AddPoint(double x, double y, double z) { points.Add(new Vector3(x, y, z)); }

		public Line3 GetEdge(int index) { return new Line3(points[index], points[(index + 1) % points.Count]); }

		public Line3List GetEdges()
		{
			Line3List edges = new Line3List();
			for (int i = 0; i < EdgeCount; i++)
			{
				edges.Add(GetEdge(i));
			}
			return edges;
		}

		/// <summary>The first edge that leaves a right-angled corner, or null.</summary>
		public Line3 GetRightAngleEdge()
		{
			for (int i = 0; i < EdgeCount; i++)
			{
				Vector3 previous = points[(i + points.Count - 1) % points.Count] - points[i];
				Vector3 next = points[(i + 1) % points.Count] - points[i];
				if (!previous.IsZero && !next.IsZero && Math.Abs(Vector3.DotProduct(previous.Normalized(), next.Normalized())) < 1e-5)
				{
					return GetEdge(i);
				}
			}
			return null;
		}

		/// <summary>The longest edge, or null when there is none.</summary>
		public Line3 GetLongestEdge()
		{
			Line3 longest = null;
			for (int i = 0; i < EdgeCount; i++)
			{
				Line3 edge = GetEdge(i);
				if (longest == null || edge.Length > longest.Length)
				{
					longest = edge;
				}
			}
			return longest;
		}

		/// <summary>The same points, in any order when <paramref name="ignoreOrder"/> is set.</summary>
		public bool AllPointsEqual(Poly3 poly, bool ignoreOrder)
		{
			if (poly == null || poly.points.Count != points.Count)
			{
				return false;
			}
			for (int i = 0; i < points.Count; i++)
			{
				if (ignoreOrder ? poly.points.IndexOf(points[i], true) < 0 : !points[i].NearEqual(poly.points[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The normal by Newell's method (right-hand rule on the point order); zero for degenerate polygons.</summary>
		public Vector3 GetNormal()
		{
			Vector3 n = new Vector3();
			for (int i = 0; i < points.Count; i++)
			{
				Vector3 a = points[i];
				Vector3 b = points[(i + 1) % points.Count];
				n.x += (a.y - b.y) * (a.z + b.z);
				n.y += (a.z - b.z) * (a.x + b.x);
				n.z += (a.x - b.x) * (a.y + b.y);
			}
			return n.Normalized();
		}

		/// <summary>The polygon's plane; null for fewer than three points or no area.</summary>
		public Plane GetPolygonPlane()
		{
			if (points.Count < 3)
			{
				return null;
			}
			Vector3 n = GetNormal();
			if (n.IsZero)
			{
				return null;
			}
			return new Plane(n, points[0]);
		}

		/// <summary>The enclosed area (of the closed polygon).</summary>
		public double Area
		{
			get
			{
				Vector3 sum = new Vector3();
				for (int i = 0; i < points.Count; i++)
				{
					sum.AddToPoint(Vector3.CrossProduct(points[i], points[(i + 1) % points.Count]));
				}
				return 0.5 * sum.Length;
			}
		}

		public double Length
		{
			get
			{
				double length = 0.0;
				for (int i = 0; i < EdgeCount; i++)
				{
					length += GetEdge(i).Length;
				}
				return length;
			}
		}

		/// <summary>The mean of the points.</summary>
		public Vector3 GetCenter()
		{
			Vector3 c = new Vector3();
			if (points.Count == 0)
			{
				return c;
			}
			foreach (Vector3 p in points)
			{
				c.AddToPoint(p);
			}
			return c / points.Count;
		}

		public BBox3 GetBBox() { return new BBox3(points); }

		/// <summary>Four corners with right angles.</summary>
		public bool IsRectangle
		{
			get
			{
				if (points.Count != 4)
				{
					return false;
				}
				for (int i = 0; i < 4; i++)
				{
					Vector3 a = points[(i + 3) % 4] - points[i];
					Vector3 b = points[(i + 1) % 4] - points[i];
					if (a.IsZero || b.IsZero || Math.Abs(Vector3.DotProduct(a.Normalized(), b.Normalized())) > 1e-5)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void Revert() { points.Reverse(); }

		/// <summary>Removes repeated points and points on a straight line between their neighbours.</summary>
		public void RemoveUnnecessaryPoints()
		{
			RemoveDuplicates();
			for (int i = points.Count - 1; i >= 0 && points.Count > 3; i--)
			{
				if (!closed && (i == 0 || i == points.Count - 1))
				{
					continue;
				}
				Vector3 prev = points[(i + points.Count - 1) % points.Count];
				Vector3 next = points[(i + 1) % points.Count];
				if (Vector3.CrossProduct(points[i] - prev, next - points[i]).Length < 1e-9)
				{
					points.RemoveAt(i);
				}
			}
		}

		public void Translate(Vector3 v)
		{
			foreach (Vector3 p in points)
			{
				p.AddToPoint(v);
			}
		}

		public void Translate(double x, double y, double z) { Translate(new Vector3(x, y, z)); }

		public void Transform(Matrix34 m)
		{
			foreach (Vector3 p in points)
			{
				p.Transform(m);
			}
		}

		/// <summary>A rectangle width x height in the XY plane with its first corner at the origin (counter-clockwise).</summary>
		public void Scale(double sx, double sy, double sz)
		{
			foreach (Vector3 p in points)
				p.Scale(sx, sy, sz);
		}

		/// <summary>Whether two edges that do not share a point cross each other (in the x-y plane).</summary>
		public bool IsSelfIntersecting
		{
			get
			{
				int n = points.Count;
				int edges = closed ? n : n - 1;
				for (int i = 0; i < edges; i++)
					for (int j = i + 2; j < edges; j++)
					{
						if (closed && i == 0 && j == n - 1)
							continue;
						if (Cross(points[i], points[(i + 1) % n], points[j], points[(j + 1) % n]))
							return true;
					}
				return false;
			}
		}

		private static bool Cross(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
		{
			double d1 = Side(c, d, a), d2 = Side(c, d, b), d3 = Side(a, b, c), d4 = Side(a, b, d);
			return d1 * d2 < 0 && d3 * d4 < 0;
		}

		private static double Side(Vector3 p, Vector3 q, Vector3 r)
		{
			return (q.x - p.x) * (r.y - p.y) - (q.y - p.y) * (r.x - p.x);
		}

		/// <summary>The rectangle (in the x-y plane, at the first point's z) spanned by two corners.</summary>
		public static Poly3 CreateShapeRectangular(Vector3 min, Vector3 max)
		{
			Poly3 poly = new Poly3();
			poly.AddPoint(min.x, min.y, min.z);
			poly.AddPoint(max.x, min.y, min.z);
			poly.AddPoint(max.x, max.y, min.z);
			poly.AddPoint(min.x, max.y, min.z);
			poly.Closed = true;
			return poly;
		}

		/// <summary>
		/// The rectangle spanned by two corners in the plane through the first corner with the given normal;
		/// its Tag is the rectangle's box in the plane's own coordinates (width along its x, depth along its y).
		/// </summary>
		public static Poly3 CreateShapeRectangular(Vector3 corner1, Vector3 corner2, Vector3 normal)
		{
			Plane plane = new Plane(normal, corner1);
			Matrix4 toPlane = plane.CreateInverseMatrix();
			Vector3 a = toPlane.MultPoint(corner1);
			Vector3 b = toPlane.MultPoint(corner2);
			BBox3 box = new BBox3(new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), 0), new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), 0));
			Poly3 poly = CreateShapeRectangular(box.min, box.max);
			poly.Transform((Matrix34)toPlane.Inverse());
			poly.Tag = box;
			return poly;
		}

		/// <summary>Turns the polygon by the angle about the axis through the centre.</summary>
		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			Transform((Matrix34)Matrix4.Rotation(center, axis, angle));
		}

		public static Poly3 CreateShapeRectangular(double width, double height)
		{
			Poly3 poly = new Poly3();
			poly.AddPoint(0, 0, 0);
			poly.AddPoint(width, 0, 0);
			poly.AddPoint(width, height, 0);
			poly.AddPoint(0, height, 0);
			return poly;
		}

		public virtual void Transform(Matrix4 matrix)
		{
			foreach (Vector3 p in points)
				p.Transform(matrix);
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

		/// <summary>The polygon projected along the axis (for Z: its x and y).</summary>
		/// <summary>The point with the largest coordinate along the axis (the first of equals).</summary>
		public Vector3 GetPointMax(Util.AxisType axis)
		{
			Vector3 best = null;
			foreach (Vector3 p in points)
				if (best == null || Coordinate(p, axis) > Coordinate(best, axis))
					best = p;
			return best;
		}

		/// <summary>The point with the smallest coordinate along the axis (the first of equals).</summary>
		public Vector3 GetPointMin(Util.AxisType axis)
		{
			Vector3 best = null;
			foreach (Vector3 p in points)
				if (best == null || Coordinate(p, axis) < Coordinate(best, axis))
					best = p;
			return best;
		}

		public Vector3 GetPointMin(AxisType axis)
		{
			return GetPointMin(axis == AxisType.X ? Util.AxisType.X : axis == AxisType.Y ? Util.AxisType.Y : Util.AxisType.Z);
		}

		private static double Coordinate(Vector3 p, Util.AxisType axis)

		{
			return axis == Util.AxisType.X ? p.x : axis == Util.AxisType.Y ? p.y : p.z;
		}

		/// <summary>The pieces of the lines inside (or outside) the polygon seen from above.</summary>
		public Line2List CreateClippedLines(Line2List lines, bool inside)
		{
			return new Poly2(this, Util.AxisType.Z).CreateClippedLines(lines, inside);
		}

		public virtual Poly2 Flatten(Util.AxisType z)
		{
			Poly2 poly = new Poly2();
			foreach (Vector3 p in points)
				poly.Points.Add(z == Util.AxisType.X ? new Vector2(p.y, p.z) : z == Util.AxisType.Y ? new Vector2(p.x, p.z) : new Vector2(p.x, p.y));
			return poly;
		}

		/// <summary>Whether the point lies inside the polygon in plan (x, y).</summary>
		/// <summary>The polygon projected onto the plane (XY: its x and y, XZ: x and z, YZ: y and z).</summary>
		public virtual Poly2 Flatten(Util.PlaneType plane)
		{
			return Flatten(plane == Util.PlaneType.XZ ? Util.AxisType.Y : plane == Util.PlaneType.YZ ? Util.AxisType.X : Util.AxisType.Z);
		}

		public virtual bool IsPointInside(Vector3 point)
		{
			bool inside = false;
			int n = points.Count;
			for (int i = 0, j = n - 1; i < n; j = i++)
			{
				Vector3 a = points[i], b = points[j];
				if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
					inside = !inside;
			}
			return inside;
		}

		/// <summary>Moves every edge in plan parallel by the distance (to the left of its direction for a positive one) and joins the moved edges at their intersections.</summary>
		public void MoveEdgesParallel(double distance)
		{
			int n = points.Count;
			if (n < 2)
				return;
			bool closed = Closed || (n > 2 && points[0].GetDistanceTo(points[n - 1]) < 1e-9);
			int count = closed && points[0].GetDistanceTo(points[n - 1]) < 1e-9 ? n - 1 : n;
			var moved = new System.Collections.Generic.List<Vector3>();
			System.Func<int, Vector3[]> edge = k =>
			{
				Vector3 a = points[k % count], b = points[(k + 1) % count];
				double dx = b.x - a.x, dy = b.y - a.y, len = System.Math.Sqrt(dx * dx + dy * dy);
				double ox = len > 0 ? -dy / len * distance : 0, oy = len > 0 ? dx / len * distance : 0;
				return new[] { new Vector3(a.x + ox, a.y + oy, a.z), new Vector3(b.x + ox, b.y + oy, b.z) };
			};
			int edges = closed ? count : count - 1;
			for (int i = 0; i < count; i++)
			{
				if (!closed && (i == 0 || i == count - 1))
				{
					Vector3[] e = edge(i == 0 ? 0 : count - 2);
					moved.Add(i == 0 ? e[0] : e[1]);
					continue;
				}
				Vector3[] e1 = edge((i - 1 + count) % count), e2 = edge(i);
				double d1x = e1[1].x - e1[0].x, d1y = e1[1].y - e1[0].y, d2x = e2[1].x - e2[0].x, d2y = e2[1].y - e2[0].y;
				double den = d1x * d2y - d1y * d2x;
				if (System.Math.Abs(den) < 1e-12)
					moved.Add(e2[0]);
				else
				{
					double t = ((e2[0].x - e1[0].x) * d2y - (e2[0].y - e1[0].y) * d2x) / den;
					moved.Add(new Vector3(e1[0].x + d1x * t, e1[0].y + d1y * t, points[i].z));
				}
			}
			if (count < n)
				moved.Add(new Vector3(moved[0]));
			points.Clear();
			points.AddRange(moved);
		}

		/// <summary>Moves every edge parallel by the distance within the plane (left of its direction there).</summary>
		public void MoveEdgesParallel(double distance, Plane plane)
		{
			if (plane == null)
			{
				MoveEdgesParallel(distance);
				return;
			}
			Matrix4 toPlane = plane.CreateInverseMatrix();
			Transform(toPlane);
			MoveEdgesParallel(distance);
			Transform(toPlane.Inverse());
		}

		/// <summary>Moves one edge (from point index to the next) parallel by the distance within the plane.</summary>
		public void MoveEdgeParallel(int index, double distance, Plane plane)
		{
			int n = points.Count;
			if (n < 2 || index < 0 || index >= n)
				return;
			Vector3 a = points[index], b = points[(index + 1) % n];
			Vector3 normal = plane != null ? plane.Normal : Vector3.unitZ;
			Vector3 offset = Vector3.CrossProduct(normal, b - a).Normalized() * distance;
			a.CopyValuesFrom(a + offset);
			b.CopyValuesFrom(b + offset);
		}

		/// <summary>
		/// Whether the point lies inside the polygon seen along the axis nearest its normal (a roof surface in
		/// plan), wherever the point lies on that axis; with <paramref name="onEdgeInside"/> a point on an edge
		/// counts as inside (<paramref name="engineOption"/>: the engine's further option, as for Poly2).
		/// </summary>
		public virtual bool IsPointInside(Vector3 point, bool onEdgeInside, bool engineOption)
		{
			Vector3 n = GetNormal();
			if (n.IsZero)
				return false;
			double ax = System.Math.Abs(n.x), ay = System.Math.Abs(n.y), az = System.Math.Abs(n.z);
			Util.AxisType axis = az >= ax && az >= ay ? Util.AxisType.Z : ay >= ax ? Util.AxisType.Y : Util.AxisType.X;
			Vector2 p = axis == Util.AxisType.Z ? new Vector2(point.x, point.y) : axis == Util.AxisType.Y ? new Vector2(point.x, point.z) : new Vector2(point.y, point.z);
			return Flatten(axis).IsPointInside(p, onEdgeInside, engineOption);
		}

		/// <summary>The turning sense in plan; setting it reverses the points where they turn the other way.</summary>
		public virtual Util.WindingRule Winding
		{
			get { return Flatten(Util.AxisType.Z).Winding; }
			set
			{
				bool ccw = value == Util.WindingRule.Positive || value == Util.WindingRule.CCW || value == Util.WindingRule.CounterClockwise;
				if (ccw != (Winding == Util.WindingRule.Positive))
					points.Reverse();
			}
		}

		/// <summary>
		/// Whether the polygon is usable as drawn (Size: an area; Spikes: no edge of no length and no edge
		/// turning straight back); warns the user otherwise when asked.
		/// </summary>
		public virtual bool UserValidation(UserValidationFlags flags, bool showMessage)
		{
			bool valid = IsValid;
			if (valid && (flags & UserValidationFlags.Size) != 0)
			{
				valid = Area > Util.Epsilon;
			}
			for (int i = 0; valid && (flags & UserValidationFlags.Spikes) != 0 && i < points.Count; i++)
			{
				Vector3 before = points[i] - points[(i + points.Count - 1) % points.Count];
				Vector3 after = points[(i + 1) % points.Count] - points[i];
				valid = before.Length > Util.Epsilon && after.Length > Util.Epsilon
					&& (Vector3.CrossProduct(before, after).Length > Util.Epsilon || Vector3.DotProduct(before, after) > 0.0);
			}
			return Warn(valid, showMessage, "The polygon is too small or has spikes.");
		}

		private static bool Warn(bool valid, bool showMessage, string text)
		{
			if (!valid && showMessage)
			{
				System.Windows.Forms.MessageBox.Show(text, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			return valid;
		}

		/// <summary>What <see cref="UserValidation"/> checks.</summary>
		[Flags]
		public enum UserValidationFlags
		{
			Size = 1,
			Spikes = 2
		}
	}
}
