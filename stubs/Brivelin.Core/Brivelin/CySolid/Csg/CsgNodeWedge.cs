// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeWedge : CsgNodeSolid
	{
		public CsgNodeWedge(double width, double depth, double height) : base("Wedge", width, depth, height) { }

		/// <summary>A right-angled triangle in the xz plane (full height at -x) swept along y.</summary>
		protected override void BuildCentered(Solid solid)
		{
			double w = 0.5 * SolidWidth, d = 0.5 * SolidDepth, h = 0.5 * SolidHeight;
			Poly3 triangle = new Poly3(new[] { new Vector3(-w, -d, -h), new Vector3(w, -d, -h), new Vector3(-w, -d, h) });
			solid.Sweep(triangle, new Vector3(0, SolidDepth, 0));
		}
	}
}
