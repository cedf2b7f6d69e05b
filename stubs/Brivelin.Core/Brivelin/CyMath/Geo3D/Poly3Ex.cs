// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath.Geo3D
{
	/// <summary>
	/// A planar polygon with holes: Contours[0] is the outer contour, the others are holes.
	/// </summary>
	[Serializable]
	public class Poly3Ex : ICloneable
	{
		private Poly3List contours = new Poly3List();
		[NonSerialized]
		private object tag;

		public Poly3Ex() { }

		public Poly3Ex(Poly3 contour)
		{
			AddContour(contour);
		}

		public Poly3Ex(Poly3Ex source)
		{
			foreach (Poly3 contour in source.contours)
			{
				contours.Add(new Poly3(contour));
			}
			tag = source.tag;
		}

		/// <summary>The contours of the plane polygon at the height z.</summary>
		public Poly3Ex(Brivelin.CyMath.Geo2D.Poly2Ex source, double z)
		{
			foreach (Brivelin.CyMath.Geo2D.Poly2 contour in source.Contours)
			{
				contours.Add(new Poly3(contour, z));
			}
		}

		public Poly3List Contours { get { return contours; } }

		/// <summary>Takes copies of the contours of another polygon.</summary>
		public void CopyValuesFrom(Poly3Ex source)
		{
			contours.Clear();
			foreach (Poly3 contour in source.contours)
				contours.Add(new Poly3(contour));
			tag = source.tag;
		}

		/// <summary>The contour at <paramref name="index"/> (0 is the outline, the others are holes).</summary>
		public Poly3 this[int index] { get { return contours[index]; } }

		public int ContourCount { get { return contours.Count; } }

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public object Clone() { return new Poly3Ex(this); }

		public void AddContour(Poly3 contour) { contours.Add(contour); }

		public void AddHole(Poly3 hole) { contours.Add(hole); }

		/// <summary>The outer area less the holes: a contour that lies inside another is a hole, separate outlines add up.</summary>
		public double Area
		{
			get
			{
				if (contours.Count == 0)
				{
					return 0.0;
				}
				Vector3 normal = contours[0].GetNormal();
				Util.AxisType axis = Math.Abs(normal.x) > Math.Abs(normal.y) && Math.Abs(normal.x) > Math.Abs(normal.z) ? Util.AxisType.X
					: Math.Abs(normal.y) > Math.Abs(normal.z) ? Util.AxisType.Y : Util.AxisType.Z;
				double area = 0.0;
				foreach (Poly3 contour in contours)
				{
					bool hole = false;
					foreach (Poly3 other in contours)
					{
						if (!ReferenceEquals(other, contour) && other.Count >= 3 && contour.Count > 0 && other.Flatten(axis).IsPointInside(contour.Flatten(axis).Points[0]))
						{
							hole = true;
						}
					}
					area += hole ? -contour.Area : contour.Area;
				}
				return area;
			}
		}

		public BBox3 GetBBox()
		{
			BBox3 box = new BBox3();
			foreach (Poly3 contour in contours)
			{
				box.Add(contour.GetBBox());
			}
			return box;
		}

		public Plane GetPolygonPlane() { return contours.Count > 0 ? contours[0].GetPolygonPlane() : null; }

		/// <summary>The contour with the largest area.</summary>
		public Poly3 GetLargestPoly()
		{
			Poly3 largest = null;
			foreach (Poly3 contour in contours)
			{
				if (largest == null || contour.Area > largest.Area)
				{
					largest = contour;
				}
			}
			return largest;
		}

		/// <summary>Turns the polygon by <paramref name="angle"/> (radians) about the axis through <paramref name="center"/>.</summary>
		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			Transform(Matrix4.Rotation(center, axis, angle).GetMatrix34());
		}

		/// <summary>The polygon projected onto the XY plane (the other planes are projected like it in the stand-in).</summary>
		public Brivelin.CyMath.Geo2D.Poly2Ex Flatten(Util.PlaneType plane)
		{
			return new Brivelin.CyMath.Geo2D.Poly2Ex(this);
		}

		public void Translate(Vector3 v)
		{
			foreach (Poly3 contour in contours)
			{
				contour.Translate(v);
			}
		}

		public void Transform(Matrix34 m)
		{
			foreach (Poly3 contour in contours)
			{
				contour.Transform(m);
			}
		}

		public virtual void Transform(Matrix4 t)
		{
			foreach (Poly3 contour in contours)
				contour.Transform(t);
		}

		/// <summary>Whether the contour at <paramref name="i"/> is a hole: every contour after the outer one (Contours[0]).</summary>
		public virtual bool ContourIsHole(int i)
		{
			return i > 0 && i < contours.Count;
		}

		/// <summary>Turns every contour's direction round.</summary>
		public virtual void Revert()
		{
			foreach (Poly3 contour in contours)
				contour.Revert();
		}

		public void AddPoly(Poly3 poly) { contours.Add(poly); }
	}
}
