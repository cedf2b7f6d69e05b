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
  /// <summary>A node of the tree, over a TreeNode: its key is the TreeNode's name.</summary>
  public class UltraTreeNode : TreeNode
  {
    private readonly TreeNodesCollection nodes;
    private readonly Override nodeOverride = new Override();
    private readonly NodeImagesCollection leftImages;
    private bool enabled = true;
    private CheckState checkedState;

    public UltraTreeNode()
    {
      nodes = new TreeNodesCollection(base.Nodes);
      leftImages = new NodeImagesCollection(this);
      nodeOverride.node = this;
    }

    public UltraTreeNode(string key) : this()
    {
      Name = key;
    }

    public UltraTreeNode(string key, string text) : this(key)
    {
      Text = text;
    }

    public string Key
    {
      get { return Name; }
      set { Name = value; }
    }

    public new TreeNodesCollection Nodes
    {
      get { return nodes; }
    }

    public new UltraTreeNode Parent
    {
      get { return base.Parent as UltraTreeNode; }
    }

    public UltraTree Control
    {
      get { return TreeView as UltraTree; }
    }

    public Override Override
    {
      get { return nodeOverride; }
    }

    public NodeImagesCollection LeftImages
    {
      get { return leftImages; }
    }

    public CheckState CheckedState
    {
      get { return checkedState; }
      set
      {
        if (checkedState == value)
          return;
        checkedState = value;
        UltraTree tree = Control;
        if (tree != null)
          tree.SetChecked(this, value == CheckState.Checked);
        else
          Checked = value == CheckState.Checked;
      }
    }

    internal void SyncCheckedState()
    {
      checkedState = Checked ? CheckState.Checked : CheckState.Unchecked;
    }

    public bool Expanded
    {
      get { return IsExpanded; }
      set
      {
        if (value)
          Expand();
        else
          Collapse();
      }
    }

    public bool Selected
    {
      get { return IsSelected; }
      set
      {
        if (TreeView == null)
          return;
        if (value)
          TreeView.SelectedNode = this;
        else if (TreeView.SelectedNode == this)
          TreeView.SelectedNode = null;
      }
    }

    public bool Enabled
    {
      get { return enabled; }
      set
      {
        enabled = value;
        ForeColor = value ? Color.Empty : SystemColors.GrayText;
      }
    }

    /// <summary>
    /// Visible is only stored in this stub and does not hide the node, unlike Infragistics, where a
    /// node set to false is not shown.
    /// </summary>
    public bool Visible { get; set; } = true;

    /// <summary>Expands the node and its descendants (those without children have nothing to show).</summary>
    public void ExpandAll(ExpandAllType type)
    {
      ExpandAll();
    }

    /// <summary>Starts editing the node's text, where the node or the tree allows it.</summary>
    public new void BeginEdit()
    {
      UltraTree tree = Control;
      if (tree != null && tree.CanEdit(this))
        base.BeginEdit();
    }

    /// <summary>Applies the node's settings once it (and its children) are in a tree.</summary>
    internal void OnAdded()
    {
      ApplyNodeStyle();
      if (checkedState == CheckState.Checked && !Checked)
      {
        UltraTree tree = Control;
        if (tree != null)
          tree.SetChecked(this, true);
        else
          Checked = true;
      }
      ApplyImage();
      foreach (UltraTreeNode child in nodes)
        child.OnAdded();
    }

    internal void ApplyNodeStyle()
    {
      UltraTree tree = Control;
      if (tree != null && (nodeOverride.NodeStyle == NodeStyle.CheckBox || nodeOverride.NodeStyle == NodeStyle.CheckBoxTriState))
        tree.CheckBoxes = true;
    }

    internal void ApplyImage()
    {
      Image image = leftImages.First as Image;
      UltraTree tree = Control;
      if (image != null && tree != null)
      {
        if (tree.ImageList == null)
          tree.ImageList = new ImageList();
        string key = "img" + image.GetHashCode();
        if (!tree.ImageList.Images.ContainsKey(key))
          tree.ImageList.Images.Add(key, image);
        ImageKey = key;
        SelectedImageKey = key;
      }
      else if (leftImages.First is int)
      {
        ImageIndex = (int)leftImages.First;
        SelectedImageIndex = ImageIndex;
      }
    }
  }
}
