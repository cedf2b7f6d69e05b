// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeRotation : CsgNodeSolid
	{
		private Poly2 poly = new Poly2();

		public CsgNodeRotation() : base("Rotation", 0, 0, 0) { }

		/// <summary>The profile in the xy plane, turned about the x axis.</summary>
		public Poly2 Poly
		{
			get { return poly; }
		}

		protected override void BuildCentered(Solid solid)
		{
			solid.Rotation(new Poly3(poly), Solid.DefaultNumberOfSegments, 0);
		}

		public override object Clone()
		{
			CsgNodeRotation clone = (CsgNodeRotation)base.Clone();
			clone.poly = new Poly2(poly);
			return clone;
		}
	}
}
