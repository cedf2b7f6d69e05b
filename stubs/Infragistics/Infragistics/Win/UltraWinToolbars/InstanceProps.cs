// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>The properties of one placement of a tool (in one toolbar, menu or ribbon group).</summary>
  public class InstanceProps
  {
    private readonly ToolBase tool;
    private DefaultableBoolean visible = DefaultableBoolean.Default;
    private bool isFirstInGroup;
    private string caption;

    internal InstanceProps(ToolBase tool)
    {
      this.tool = tool;
    }

    /// <summary>Whether this placement shows; Default leaves it to SharedProps.Visible.</summary>
    public DefaultableBoolean Visible
    {
      get { return visible; }
      set
      {
        visible = value;
        tool.SyncItems();
        // A root tool is shown nowhere itself: its visibility reaches the instances made from it, as the
        // main window's How families show and hide their options through the root tools.
        if (tool.IsRoot)
        {
          foreach (ToolBase instance in tool.SharedProps.Users)
          {
            if (instance != tool)
              instance.InstanceProps.Visible = value;
          }
        }
      }
    }

    public bool IsFirstInGroup
    {
      get { return isFirstInGroup; }
      set { isFirstInGroup = value; tool.OwnerToolsChanged(); }
    }

    public string Caption
    {
      get { return caption; }
      set { caption = value; tool.SyncItems(); }
    }

    public object Tag { get; set; }
  }
}
