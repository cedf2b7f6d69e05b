// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	[Serializable]
	public class CsgNodeExtrusion : CsgNodeSolid
	{
		private Poly2 poly = new Poly2();

		public CsgNodeExtrusion(double height) : base("Extrusion", 0, 0, height) { }

		/// <summary>The outline, extruded along z by the height.</summary>
		public Poly2 Poly
		{
			get { return poly; }
		}

		public override BBox3 GetBounds(Matrix4 nodeTransformation)
		{
			BBox3 box = new BBox3();
			foreach (Vector3 point in new Poly3(poly, -0.5 * SolidHeight).Points)
			{
				box.Add(nodeTransformation.MultPoint(point));
				box.Add(nodeTransformation.MultPoint(new Vector3(point.x, point.y, 0.5 * SolidHeight)));
			}
			return box;
		}

		protected override void BuildCentered(Solid solid)
		{
			solid.Sweep(new Poly3(poly, -0.5 * SolidHeight), new Vector3(0, 0, SolidHeight));
		}

		public override object Clone()
		{
			CsgNodeExtrusion clone = (CsgNodeExtrusion)base.Clone();
			clone.poly = new Poly2(poly);
			return clone;
		}
	}
}
