// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeTorus : CsgNodeSolid
	{
		/// <summary>A ring of the outer diameter; the height is the thickness of the ring.</summary>
		public CsgNodeTorus(double diameter, double height) : base("Torus", diameter, diameter, height) { }

		protected override void BuildCentered(Solid solid)
		{
			solid.Torus(0.5 * (SolidWidth - SolidHeight), 0.5 * SolidHeight);
		}
	}
}
