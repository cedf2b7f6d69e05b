// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CySolid.Csg
{
	/// <summary>The construction tree of a solid element: primitives combined by operation nodes.</summary>
	[Serializable]
	public class CsgTree : ICloneable
	{
		public CsgTree(CsgTreeNode root)
		{
			Root = root;
		}

		public CsgTreeNode Root { get; set; }

		public object Clone()
		{
			return new CsgTree(Root == null ? null : (CsgTreeNode)Root.Clone());
		}

		/// <summary>Builds the solid of the tree under the element's transformation.</summary>
		public Solid CreateSolid(Brivelin.CyMath.Matrix4 transformation)
		{
			return Root == null ? null : Root.CreateSolid(transformation);
		}
	}
}
