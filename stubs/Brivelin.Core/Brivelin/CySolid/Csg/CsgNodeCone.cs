// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeCone : CsgNodeSolid
	{
		public CsgNodeCone(double diameter, double height) : base("Cone", diameter, diameter, height) { }

		protected override void BuildCentered(Solid solid)
		{
			solid.Frustrum(0.5 * SolidWidth, 0.0, SolidHeight);
			solid.Translate(0, 0, -0.5 * SolidHeight);
		}
	}
}
