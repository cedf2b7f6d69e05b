// Stand-in for the program's missing core framework.
using System;
using System.Collections;

namespace Brivelin.CyGUI.Controls.CatalogTreeView
{
	/// <summary>
	/// Sorts catalogue nodes by their caption, ignoring case.
	/// </summary>
	public class CatalogTreeNodeSorter : IComparer
	{
		public int Compare(object x, object y)
		{
			CatalogTreeNode left = x as CatalogTreeNode;
			CatalogTreeNode right = y as CatalogTreeNode;
			return string.Compare(left != null ? left.PreviewDescription : null,
				right != null ? right.PreviewDescription : null, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
