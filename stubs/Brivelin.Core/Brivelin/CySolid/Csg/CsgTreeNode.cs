// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CySolid.Csg
{
	/// <summary>A node of a construction tree: a primitive (leaf) or an operation over its leaves, with its own transformation.</summary>
	[Serializable]
	public abstract class CsgTreeNode : ICloneable
	{
		private List<CsgTreeNode> leaves = new List<CsgTreeNode>();
		private Matrix4 transformation = new Matrix4();

		public string Name { get; set; }

		public CsgTreeNode Parent { get; private set; }

		/// <summary>The children of the node.</summary>
		public List<CsgTreeNode> Leaves
		{
			get { return leaves; }
		}

		public bool IsLeaf
		{
			get { return leaves.Count == 0; }
		}

		/// <summary>The node's transformation relative to its parent.</summary>
		public Matrix4 Transformation
		{
			get { return transformation; }
		}

		/// <summary>Set when the node's solid is built.</summary>
		public SolidInfo SolidInfo { get; set; }

		public void Add(CsgTreeNode child)
		{
			child.Parent = this;
			leaves.Add(child);
		}

		/// <summary>The node's transformation followed by those of its parents.</summary>
		public Matrix4 GetFinalTransformation()
		{
			Matrix4 result = new Matrix4(transformation);
			for (CsgTreeNode parent = Parent; parent != null; parent = parent.Parent)
			{
				result.PostConcat(parent.transformation);
			}
			return result;
		}

		/// <summary>All primitives below the node (the node itself if it is one), depth-first.</summary>
		public List<CsgTreeNode> CollectLeafNodes()
		{
			List<CsgTreeNode> result = new List<CsgTreeNode>();
			if (IsLeaf)
			{
				result.Add(this);
			}
			foreach (CsgTreeNode child in leaves)
			{
				result.AddRange(child.CollectLeafNodes());
			}
			return result;
		}

		/// <summary>Moves the node so that the centre of its bounds lies at the origin.</summary>
		public void CenterTree()
		{
			BBox3 box = GetBounds(transformation);
			if (box.IsEmpty)
			{
				return;
			}
			transformation.PostTranslate(-box.Center);
		}

		/// <summary>The bounds of the node's primitives under the given transformation of the node.</summary>
		public virtual BBox3 GetBounds(Matrix4 nodeTransformation)
		{
			BBox3 box = new BBox3();
			foreach (CsgTreeNode child in leaves)
			{
				box.Add(child.GetBounds(child.transformation * nodeTransformation));
			}
			return box;
		}

		/// <summary>Builds the node's solid under the transformation of its parents; records its bounds in <see cref="SolidInfo"/>.</summary>
		public Solid CreateSolid(Matrix4 parentTransformation)
		{
			Matrix4 world = transformation * parentTransformation;
			Solid solid = CreateOwnSolid(world);
			if (solid != null)
			{
				SolidInfo = new SolidInfo(solid.GetBounds() as BoundingBox);
			}
			return solid;
		}

		/// <summary>The solid of this node in world coordinates.</summary>
		protected abstract Solid CreateOwnSolid(Matrix4 world);

		public virtual object Clone()
		{
			CsgTreeNode clone = (CsgTreeNode)MemberwiseClone();
			clone.Parent = null;
			clone.SolidInfo = null;
			clone.transformation = new Matrix4(transformation);
			clone.leaves = new List<CsgTreeNode>();
			foreach (CsgTreeNode child in leaves)
			{
				clone.Add((CsgTreeNode)child.Clone());
			}
			return clone;
		}
	}
}
