// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
  /// <summary>The selected nodes (the tree selects one node at a time).</summary>
  public class SelectedNodesCollection : IEnumerable<UltraTreeNode>, IEnumerable
  {
    private readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();

    internal SelectedNodesCollection(UltraTreeNode node)
    {
      if (node != null)
        nodes.Add(node);
    }

    public int Count
    {
      get { return nodes.Count; }
    }

    public UltraTreeNode this[int index]
    {
      get { return nodes[index]; }
    }

    public IEnumerator<UltraTreeNode> GetEnumerator()
    {
      return nodes.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return nodes.GetEnumerator();
    }
  }
}
