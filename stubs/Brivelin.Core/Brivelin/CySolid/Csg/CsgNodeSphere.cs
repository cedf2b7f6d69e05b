// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeSphere : CsgNodeSolid
	{
		public CsgNodeSphere(double diameter) : base("Sphere", diameter, diameter, diameter) { }

		protected override void BuildCentered(Solid solid)
		{
			solid.Sphere(0.5 * SolidWidth);
		}
	}
}
