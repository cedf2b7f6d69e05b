// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CySolid.Csg
{
	/// <summary>A node that combines the solids of its children by a boolean operation.</summary>
	[Serializable]
	public class CsgNodeOperation : CsgTreeNode
	{
		public CsgNodeOperation(BooleanOperation operation)
		{
			Operation = operation;
			Name = operation.ToString();
		}

		public BooleanOperation Operation { get; set; }

		protected override Solid CreateOwnSolid(Matrix4 world)
		{
			Solid result = null;
			foreach (CsgTreeNode child in Leaves)
			{
				Solid solid = child.CreateSolid(world);
				if (solid == null)
				{
					continue;
				}
				if (result == null)
				{
					result = solid;
					continue;
				}
				switch (Operation)
				{
					case BooleanOperation.Merge: result.Merge(solid); break;
					case BooleanOperation.Union: result.Union(solid); break;
					case BooleanOperation.Intersection: result.Intersection(solid); break;
					case BooleanOperation.Difference: result.Difference(solid); break;
				}
			}
			return result;
		}
	}
}
