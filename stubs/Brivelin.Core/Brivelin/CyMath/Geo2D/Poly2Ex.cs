// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A polygon in the plane with holes: the first contour is the outline, the others the holes.
	/// </summary>
	[Serializable]
	public class Poly2Ex
	{
		private readonly Poly2List contours = new Poly2List();

		public Poly2Ex() { }

		/// <summary>The polygon seen from the top: x and y of each contour.</summary>
		public Poly2Ex(Poly3Ex source)
		{
			foreach (Poly3 contour in source.Contours)
			{
				Poly2 poly = new Poly2();
				foreach (Vector3 p in contour.Points)
				{
					poly.Points.Add(new Vector2(p.x, p.y));
				}
				poly.Closed = contour.Closed;
				contours.Add(poly);
			}
		}

		public Poly2List Contours { get { return contours; } }

		/// <summary>The bounds of all contours.</summary>
		public BBox2 GetBBox()
		{
			BBox2 box = new BBox2();
			foreach (Poly2 contour in contours)
				foreach (Vector2 p in contour.Points)
					box.Add(p);
			return box;
		}
		public int ContourCount { get { return contours.Count; } }

		public Poly2Ex(Poly2 roofPolygon)
		{
			contours.Add(roofPolygon);
		}

		public Poly2Ex(Poly2Ex source) : this(source.Contours) { }

		public virtual void AddHole(Poly2 r)
		{
			contours.Add(r);
		}

		/// <summary>The area inside the outlines less the holes (contours as the clipper gives them: holes run the other way).</summary>
		public virtual double Area
		{
			get
			{
				double area = 0;
				foreach (Poly2 contour in contours)
					area += contour.SignedArea;
				return Math.Abs(area);
			}
		}

		public virtual void AddContour(Poly2 poly2)
		{
			contours.Add(poly2);
		}

		public virtual void RemoveUnnecessaryPoints()
		{
			foreach (Poly2 contour in contours)
				contour.RemoveUnnecessaryPoints();
		}

		public Poly2Ex(Poly2List poly2d)
		{
			contours.AddRange(poly2d);
		}
	}
}
