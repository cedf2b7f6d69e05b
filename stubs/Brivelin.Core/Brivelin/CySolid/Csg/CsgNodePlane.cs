// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CySolid.Csg
{
	/// <summary>A cutting plane over the solids of its children: what lies above the plane is cut away.</summary>
	[Serializable]
	public class CsgNodePlane : CsgTreeNode
	{
		private Plane cutPlane = Plane.planeXY;

		public CsgNodePlane()
		{
			Name = "Plane";
		}

		/// <summary>The plane in the node's coordinates; its normal points to the side cut away.</summary>
		public Plane CutPlane
		{
			get { return cutPlane; }
			set { cutPlane = value; }
		}

		/// <summary>The children's solids, merged, and the part of them below the plane kept.</summary>
		protected override Solid CreateOwnSolid(Matrix4 world)
		{
			Solid merged = null;
			foreach (CsgTreeNode child in Leaves)
			{
				Solid solid = child.CreateSolid(world);
				if (merged == null)
				{
					merged = solid;
				}
				else if (solid != null)
				{
					merged.Merge(solid);
				}
			}
			if (merged == null)
			{
				return null;
			}
			Plane worldPlane = new Plane(world.MultNormal(cutPlane.Normal), world.MultPoint(cutPlane.Point));
			Solid above = new Solid();
			Solid below = new Solid();
			merged.Split(worldPlane, above, below, 0);
			return below;
		}

		public override object Clone()
		{
			CsgNodePlane clone = (CsgNodePlane)base.Clone();
			clone.cutPlane = (Plane)cutPlane.Clone();
			return clone;
		}
	}
}
