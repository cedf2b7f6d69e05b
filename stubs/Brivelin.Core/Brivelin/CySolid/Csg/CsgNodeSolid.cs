// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	/// <summary>A primitive of the tree with its size, centred on its own origin.</summary>
	[Serializable]
	public abstract class CsgNodeSolid : CsgTreeNode
	{
		protected CsgNodeSolid(string name, double width, double depth, double height)
		{
			Name = name;
			SolidWidth = width;
			SolidDepth = depth;
			SolidHeight = height;
		}

		public double SolidWidth { get; set; }

		public double SolidDepth { get; set; }

		public double SolidHeight { get; set; }

		/// <summary>The corners of the primitive's box under the transformation, and those of any children.</summary>
		public override BBox3 GetBounds(Matrix4 nodeTransformation)
		{
			BBox3 box = base.GetBounds(nodeTransformation);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(((i & 1) == 0 ? -0.5 : 0.5) * SolidWidth, ((i & 2) == 0 ? -0.5 : 0.5) * SolidDepth, ((i & 4) == 0 ? -0.5 : 0.5) * SolidHeight);
				box.Add(nodeTransformation.MultPoint(corner));
			}
			return box;
		}

		protected override Solid CreateOwnSolid(Matrix4 world)
		{
			Solid solid = new Solid();
			BuildCentered(solid);
			solid.Transform(world);
			return solid;
		}

		/// <summary>Builds the primitive in the solid, centred on the origin.</summary>
		protected abstract void BuildCentered(Solid solid);
	}
}
