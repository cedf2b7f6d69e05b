// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeCylinder : CsgNodeSolid
	{
		public CsgNodeCylinder(double diameter, double height) : base("Cylinder", diameter, diameter, height) { }

		protected override void BuildCentered(Solid solid)
		{
			solid.Cylinder(0.5 * SolidWidth, SolidHeight);
			solid.Translate(0, 0, -0.5 * SolidHeight);
		}
	}
}
