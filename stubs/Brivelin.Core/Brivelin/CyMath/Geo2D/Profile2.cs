// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A cross-section profile: a closed polygon and its reference point.
	/// </summary>
	[Serializable]
	public class Profile2
	{
		public Vector2 origin = new Vector2();
		public object profile;

		public Profile2(Poly2 poly)
		{
			profile = poly;
		}

		public BBox2 GetBBox()
		{
			Poly2 poly = profile as Poly2;
			return poly == null ? null : poly.GetBBox();
		}

		/// <summary>The profile at z = 0 (closed when asked), its points in the given turning sense unless that is Default.</summary>
		public Poly3 GetPoly3(bool closed, Util.WindingRule winding)
		{
			Poly3 poly3 = GetPoly3(closed);
			if (poly3 != null && winding != Util.WindingRule.Default)
				poly3.Winding = winding;
			return poly3;
		}

		/// <summary>The profile at z = 0, closed when <paramref name="closed"/> is set; null without a polygon.</summary>
		public Poly3 GetPoly3(bool closed)
		{
			Poly2 poly = profile as Poly2;
			if (poly == null)
			{
				return null;
			}
			Poly3 poly3 = new Poly3(poly, 0.0);
			poly3.Closed = closed;
			return poly3;
		}
	}
}
