// Stand-in for the program's missing core framework: the element tree that an element heads (its update, rebuild and undo routing).
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The tree an element heads: which element takes the tree's undo entries, updates, rebuilds,
	/// transformations and update data, and the tree's insertion into and removal from a document.
	/// </summary>
	public class AECElementTree
	{
		private readonly AECElement root;
		private AECElement undoEntryDelegate, updateDelegate, rebuildDelegate, transformedTreeDelegate, updateDataDelegate;

		public AECElementTree(AECElement root)
		{
			this.root = root;
		}

		/// <summary>The element that records the tree's undo entries.</summary>
		public AECElement SetUndoEntryDelegate { set { undoEntryDelegate = value; } }

		/// <summary>The element that updates the tree.</summary>
		public AECElement SetUpdateDelegates { set { updateDelegate = value; } }

		/// <summary>The element that rebuilds the tree.</summary>
		public AECElement SetRebuildDelegates { set { rebuildDelegate = value; } }

		/// <summary>The element told when the tree was transformed.</summary>
		public AECElement SetTransformedTreeDelegate { set { transformedTreeDelegate = value; } }

		/// <summary>The element that hands the tree's update data.</summary>
		public AECElement SetGetUpdateDataDelegate { set { updateDataDelegate = value; } }

		/// <summary>The element that is rebuilt for a change of the given reason: the rebuild delegate, else the root.</summary>
		public AECElement GetRebuildElement(TreeMutationReason reason)
		{
			return rebuildDelegate ?? root;
		}

		/// <summary>Takes the tree's root, with its children, out of its document.</summary>
		public void RemoveTreeFromDocument(TreeArgs treeArgs)
		{
			root.RemoveTreeFromDocument(treeArgs);
		}

		/// <summary>Builds the solids of the tree's elements again, the root's last.</summary>
		public void RebuildTree(object updateData)
		{
			foreach (IBaseObject child in root.FindChildren(typeof(AECElement), true))
				((AECElement)child).ConstructSolidGeometry();
			root.ConstructSolidGeometry();
		}

		/// <summary>Puts the tree's root, with its children, into the foil.</summary>
		public void InsertTreeToDocument(TreeArgs treeArgs, BFoil foil)
		{
			root.InsertTreeToDocument(treeArgs, foil, true);
		}
	}
}
