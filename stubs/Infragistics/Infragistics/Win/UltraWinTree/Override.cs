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
  /// <summary>Settings of the whole tree or of one node.</summary>
  public class Override
  {
    internal UltraTree tree;
    internal UltraTreeNode node;
    private NodeStyle nodeStyle;
    private DefaultableBoolean labelEdit;
    private Appearance nodeAppearance = new Appearance();

    public NodeStyle NodeStyle
    {
      get { return nodeStyle; }
      set
      {
        nodeStyle = value;
        if (tree != null)
          tree.ApplyOverride();
        if (node != null)
          node.ApplyNodeStyle();
      }
    }

    public DefaultableBoolean LabelEdit
    {
      get { return labelEdit; }
      set
      {
        labelEdit = value;
        if (tree != null)
          tree.ApplyOverride();
      }
    }

    public NodeDoubleClickAction NodeDoubleClickAction { get; set; }

    public Appearance NodeAppearance
    {
      get { return nodeAppearance; }
      set { nodeAppearance = value ?? new Appearance(); }
    }
  }
}
