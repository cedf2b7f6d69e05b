// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.V2D
{
	/// <summary>A polygon (with holes) drawn in a 2D view.</summary>
	public class V2DPolygon : V2DObject
	{
		public V2DPolygon(Poly2Ex poly)
		{
			Poly = poly;
		}

		public Poly2Ex Poly { get; set; }
	}
}
