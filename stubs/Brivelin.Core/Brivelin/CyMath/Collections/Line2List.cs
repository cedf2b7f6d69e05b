// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Line2"/>.
	/// </summary>
	[Serializable]
	public class Line2List : BaseList<Line2>
	{
		public Line2List() { }

		public Line2List(int capacity) : base(capacity) { }

		public Line2List(IEnumerable<Line2> collection) : base(collection) { }

		/// <summary>The line nearest to the point, or null for an empty list.</summary>
		public Line2 GetNearestLine(Vector2 point)
		{
			Line2 nearest = null;
			double best = double.MaxValue;
			foreach (Line2 line in this)
			{
				Vector2 d = line.p2 - line.p1;
				double lengthSquared = d.x * d.x + d.y * d.y;
				double lambda = lengthSquared > 0.0 ? Math.Max(0.0, Math.Min(1.0, (point - line.p1).DotProduct(d) / lengthSquared)) : 0.0;
				double distance = point.GetDistanceTo(line.p1 + d * lambda);
				if (distance < best)
				{
					best = distance;
					nearest = line;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Joins the lines end to end into polygons (a line whose start meets the end of a chain
		/// continues it, in either direction); closed polygons get the winding asked for.
		/// </summary>
		public Poly2List CreatePolygons(bool closed, Util.WindingRule winding)
		{
			Poly2List result = new Poly2List();
			List<Line2> rest = new List<Line2>(this);
			while (rest.Count > 0)
			{
				Poly2 poly = new Poly2();
				poly.Points.Add(new Vector2(rest[0].p1));
				poly.Points.Add(new Vector2(rest[0].p2));
				rest.RemoveAt(0);
				bool found = true;
				while (found)
				{
					found = false;
					for (int i = 0; i < rest.Count; i++)
					{
						Line2 line = rest[i];
						Vector2 last = poly.Points[poly.Points.Count - 1];
						Vector2 first = poly.Points[0];
						if (line.p1.NearEqual(last)) poly.Points.Add(new Vector2(line.p2));
						else if (line.p2.NearEqual(last)) poly.Points.Add(new Vector2(line.p1));
						else if (line.p2.NearEqual(first)) poly.Points.Insert(0, new Vector2(line.p1));
						else if (line.p1.NearEqual(first)) poly.Points.Insert(0, new Vector2(line.p2));
						else continue;
						rest.RemoveAt(i);
						found = true;
						break;
					}
				}
				if (closed && poly.Points.Count > 2 && poly.Points[0].NearEqual(poly.Points[poly.Points.Count - 1]))
					poly.Points.RemoveAt(poly.Points.Count - 1);
				poly.Closed = closed && poly.Points.Count > 2;
				if (poly.Closed)
					poly.Winding = winding;
				result.Add(poly);
			}
			return result;
		}
	}
}
