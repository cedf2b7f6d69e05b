// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Poly2"/>.
	/// </summary>
	[Serializable]
	public class Poly2List : BaseList<Poly2>
	{
		public Poly2List() { }

		public Poly2List(int capacity) : base(capacity) { }

		public Poly2List(IEnumerable<Poly2> collection) : base(collection) { }

		/// <summary>The plan views of the polygons (z left out).</summary>
		public Poly2List(Poly3List polygons)
		{
			foreach (Geo3D.Poly3 poly in polygons)
			{
				Poly2 plan = new Poly2();
				foreach (Vector3 point in poly.Points)
					plan.Points.Add(new Vector2(point));
				Add(plan);
			}
		}

		/// <summary>The box around all points of the polygons.</summary>
		/// <summary>Removes the polygons without points (and, with zeroArea, those of no area).</summary>
		public void RemoveEmptyPolygons(bool zeroArea)
		{
			RemoveAll(p => p.Count == 0 || (zeroArea && Math.Abs(p.Area) < Util.Epsilon));
		}

		/// <summary>Removes the polygons of fewer than three points.</summary>
		public void RemoveInvalidPolygons()
		{
			RemoveAll(p => p.Count < 3);
		}

		public BBox2 GetBBox()

		{
			BBox2 box = new BBox2();
			foreach (Poly2 poly in this)
				foreach (Vector2 point in poly.Points)
					box.Add(point);
			return box;
		}

		public virtual dynamic Contours { get; set; }

		public virtual void RemoveUnnecessaryPoints()
		{
		}

		public virtual dynamic ConvexHull(params object[] args)
		{
		    return null;
		}
	}
}
