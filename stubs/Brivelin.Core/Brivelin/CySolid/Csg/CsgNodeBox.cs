// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeBox : CsgNodeSolid
	{
		public CsgNodeBox(double width, double depth, double height) : base("Box", width, depth, height) { }

		protected override void BuildCentered(Solid solid)
		{
			solid.Box(new Vector3(SolidWidth, SolidDepth, SolidHeight));
			solid.Translate(-0.5 * SolidWidth, -0.5 * SolidDepth, -0.5 * SolidHeight);
		}
	}
}
