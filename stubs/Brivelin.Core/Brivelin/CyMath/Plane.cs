// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A plane in Hessian normal form: Normal . p = D.
	/// </summary>
	[Serializable]
	public class Plane : ICloneable
	{
		private Vector3 normal = Vector3.unitZ;
		private double d;

		public Plane() { }

		/// <summary>The plane through <paramref name="point"/> with the given normal (normalized here).</summary>
		public Plane(Vector3 normal, Vector3 point)
		{
			this.normal = Vector3.Normalize(normal);
			this.d = Vector3.DotProduct(this.normal, point);
		}

		public Plane(Vector3 normal, double d)
		{
			this.normal = Vector3.Normalize(normal);
			this.d = d;
		}

		/// <summary>The plane of a polygon (Newell normal, through its first point).</summary>
		public Plane(Poly3 poly)
		{
			this.normal = poly.GetNormal();
			this.d = poly.Points.Count > 0 ? Vector3.DotProduct(this.normal, poly.Points[0]) : 0.0;
		}

		/// <summary>The plane through a line that holds the axis (0 x, 1 y, 2 z) as its second direction.</summary>
		public Plane(Line3 line, int axis)
		{
			Vector3 axisDirection = axis == 0 ? Vector3.unitX : axis == 1 ? Vector3.unitY : Vector3.unitZ;
			this.normal = Vector3.Normalize(Vector3.CrossProduct(line.p2 - line.p1, axisDirection));
			this.d = Vector3.DotProduct(this.normal, line.p1);
		}

		/// <summary>The upright plane through a line (a wall's, up to its height).</summary>
		public Plane(Line3 line, double height) : this(line, 2)
		{
		}

		public Plane(Plane source)
		{
			this.normal = new Vector3(source.normal);
			this.d = source.d;
		}

		/// <summary>Turns the plane round: the opposite normal, the same points.</summary>
		public void Invert()
		{
			normal = normal * -1.0;
			d = -d;
		}

		/// <summary>A point of the plane (the foot of the perpendicular from the origin).</summary>
		public Vector3 GetPointInPlane()
		{
			return normal * d;
		}

		public static Plane planeXY { get { return new Plane(Vector3.unitZ, 0.0); } }

		public Vector3 Normal
		{
			get { return normal; }
			set { normal = value; }
		}

		/// <summary>A user object carried with the plane.</summary>
		[field: NonSerialized]
		public object Tag { get; set; }

		public double D
		{
			get { return d; }
			set { d = value; }
		}

		/// <summary>The foot of the perpendicular from the origin.</summary>
		public virtual Vector3 Point
		{
			get { return normal * d; }
			set { d = Vector3.DotProduct(normal, value); }
		}

		public object Clone() { return new Plane(new Vector3(normal), d); }

		/// <summary>The signed distance of <paramref name="p"/>, positive on the side the normal points to.</summary>
		public double GetDistance(Vector3 p) { return Vector3.DotProduct(normal, p) - d; }

		public Util.PlaneSide GetPlaneSide(Vector3 p)
		{
			double distance = GetDistance(p);
			if (Math.Abs(distance) < Util.Epsilon)
			{
				return Util.PlaneSide.On;
			}
			return distance > 0.0 ? Util.PlaneSide.Front : Util.PlaneSide.Back;
		}

		/// <summary>True when both planes have the same normal and offset within <paramref name="epsilon"/>.</summary>
		public bool EqualsEx(Plane plane, double epsilon)
		{
			return plane != null && normal.NearEqual(plane.normal, epsilon) && Math.Abs(d - plane.d) < epsilon;
		}

		/// <summary>The projection of <paramref name="p"/> onto the plane.</summary>
		public Vector3 Project(Vector3 p) { return p - normal * GetDistance(p); }

		/// <summary>The matrix that maps the plane's local system (z along the normal) to the world.</summary>
		public Matrix4 CreateMatrix()
		{
			Vector3 xAxis = Vector3.CrossProduct(Vector3.unitZ, normal);
			if (xAxis.Length < Util.Epsilon)
			{
				xAxis = normal.z >= 0.0 ? Vector3.unitX : Vector3.negativeUnitX;
			}
			xAxis.Normalize();
			Vector3 yAxis = Vector3.CrossProduct(normal, xAxis).Normalized();
			Vector3 o = Point;
			return new Matrix4(new Matrix34(xAxis.x, xAxis.y, xAxis.z, yAxis.x, yAxis.y, yAxis.z, normal.x, normal.y, normal.z, o.x, o.y, o.z));
		}

		public Matrix4 CreateInverseMatrix() { return Matrix4.Invert(CreateMatrix()); }

		/// <summary>Where the ray's line meets the plane; not intersecting when it runs parallel to it.</summary>
		public virtual IntersectionResult Intersection(Ray viewRay)
		{
			double along = Vector3.DotProduct(normal, viewRay.direction);
			if (Math.Abs(along) < Util.Epsilon)
			{
				return new IntersectionResult();
			}
			double t = (d - Vector3.DotProduct(normal, viewRay.origin)) / along;
			return new IntersectionResult(t, viewRay.GetPoint(t));
		}

		/// <summary>The line where the two planes meet (IntersectionLine: through a point of it, one unit long); not intersecting when they are parallel.</summary>
		public Geo2D.IntersectionResult Intersection(Plane other)
		{
			Vector3 direction = Vector3.CrossProduct(normal, other.normal);
			double lengthSquared = Vector3.DotProduct(direction, direction);
			if (lengthSquared < Util.Epsilon * Util.Epsilon)
				return new Geo2D.IntersectionResult();
			Vector3 point = (Vector3.CrossProduct(other.normal, direction) * d + Vector3.CrossProduct(direction, normal) * other.d) * (1.0 / lengthSquared);
			return new Geo2D.IntersectionResult(new Geo3D.Line3(point, point + direction.Normalized()));
		}

		/// <summary>The height of the plane above the plan point (x, y); 0 for an upright plane.</summary>
		public virtual double GetZHeightAt(double x, double y)
		{
			return Math.Abs(normal.z) < Util.Epsilon ? 0.0 : (d - normal.x * x - normal.y * y) / normal.z;
		}

		/// <summary>The point of the plane above the plan point (x, y).</summary>
		public virtual Vector3 GetPointInPlane(double x, double y)
		{
			return new Vector3(x, y, GetZHeightAt(x, y));
		}
	}
}
