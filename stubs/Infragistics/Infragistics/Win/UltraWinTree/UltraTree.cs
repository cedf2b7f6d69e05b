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
  /// <summary>The tree, over a TreeView: its nodes are UltraTreeNodes, its events carry them.</summary>
  public class UltraTree : TreeView, ISupportInitialize
  {
    private readonly TreeNodesCollection nodes;
    private Override treeOverride;

    public UltraTree()
    {
      nodes = new TreeNodesCollection(base.Nodes);
      Override = new Override();
      HideSelection = false;
      base.AfterCheck += OnBaseAfterCheck;
      base.AfterCollapse += (s, e) => Raise(AfterCollapse, e.Node);
      base.AfterExpand += (s, e) => Raise(AfterExpand, e.Node);
      LabelEdit = true;
      base.BeforeLabelEdit += OnBaseBeforeLabelEdit;
      base.AfterLabelEdit += OnBaseAfterLabelEdit;
      base.AfterSelect += OnBaseAfterSelect;
    }

    public new event AfterNodeChangedEventHandler AfterCheck;

    public new event AfterNodeChangedEventHandler AfterCollapse;

    public new event AfterNodeChangedEventHandler AfterExpand;

    public new event AfterNodeChangedEventHandler AfterLabelEdit;

    public new event AfterNodeSelectEventHandler AfterSelect;

    public new TreeNodesCollection Nodes
    {
      get { return nodes; }
    }

    public Override Override
    {
      get { return treeOverride; }
      set
      {
        treeOverride = value ?? new Override();
        treeOverride.tree = this;
        ApplyOverride();
      }
    }

    public UltraTreeNode ActiveNode
    {
      // In this stub the active node is the TreeView's single SelectedNode. The Infragistics
      // UltraTree keeps its active node and its selected nodes separate.
      get { return SelectedNode as UltraTreeNode; }
      set { SelectedNode = value; }
    }

    public SelectedNodesCollection SelectedNodes
    {
      // This stub always holds at most one node, the TreeView's single SelectedNode. The
      // Infragistics UltraTree can hold several selected nodes when its selection type allows it.
      get { return new SelectedNodesCollection(SelectedNode as UltraTreeNode); }
    }

    public UltraTreeNode GetNodeFromPoint(Point point)
    {
      return GetNodeAt(point) as UltraTreeNode;
    }

    /// <summary>The node of the key anywhere in the tree, or null.</summary>
    public UltraTreeNode GetNodeByKey(string key)
    {
      TreeNode[] found = base.Nodes.Find(key, true);
      return found.Length > 0 ? found[0] as UltraTreeNode : null;
    }

    /// <summary>Ends an update; the tree is drawn anew, at once when immediate is set.</summary>
    public void EndUpdate(bool immediate)
    {
      EndUpdate();
      if (immediate)
        Refresh();
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    internal void ApplyOverride()
    {
      if (treeOverride.NodeStyle == NodeStyle.CheckBox || treeOverride.NodeStyle == NodeStyle.CheckBoxTriState)
        CheckBoxes = true;
    }

    internal void SetChecked(UltraTreeNode node, bool value)
    {
      node.ApplyNodeStyle();
      node.Checked = value;
    }

    /// <summary>Whether a node's text may be edited: its own setting, else the tree's.</summary>
    internal bool CanEdit(UltraTreeNode node)
    {
      DefaultableBoolean edit = node.Override.LabelEdit;
      if (edit == DefaultableBoolean.Default)
        edit = treeOverride.LabelEdit;
      return edit == DefaultableBoolean.True;
    }

    private void OnBaseBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      UltraTreeNode node = e.Node as UltraTreeNode;
      if (node == null || !CanEdit(node))
        e.CancelEdit = true;
    }

    private void OnBaseAfterCheck(object sender, TreeViewEventArgs e)
    {
      UltraTreeNode node = e.Node as UltraTreeNode;
      if (node == null)
        return;
      node.SyncCheckedState();
      Raise(AfterCheck, node);
    }

    private void OnBaseAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      if (e.Label == null)
        return;
      e.Node.Text = e.Label;
      Raise(AfterLabelEdit, e.Node);
    }

    private void OnBaseAfterSelect(object sender, TreeViewEventArgs e)
    {
      if (AfterSelect != null)
        AfterSelect(this, new SelectEventArgs(new SelectedNodesCollection(e.Node as UltraTreeNode)));
    }

    private void Raise(AfterNodeChangedEventHandler handler, TreeNode node)
    {
      UltraTreeNode treeNode = node as UltraTreeNode;
      if (handler != null && treeNode != null)
        handler(this, new NodeEventArgs(treeNode));
    }
  }
}
