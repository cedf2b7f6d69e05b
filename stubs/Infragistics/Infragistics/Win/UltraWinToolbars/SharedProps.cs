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
  /// <summary>The properties that every instance of a tool (same key) shares with the root tool.
  /// A change shows at once on the menu items and buttons of all instances.</summary>
  public class SharedProps
  {
    private readonly List<ToolBase> users = new List<ToolBase>();
    private readonly ToolAppearances appearancesSmall;
    private readonly ToolAppearances appearancesLarge;
    private string caption;
    private string customizerCaption;
    private string toolTipText;
    private bool enabled = true;
    private bool visible = true;
    private Shortcut shortcut = Shortcut.None;
    private ToolDisplayStyle displayStyle;

    internal SharedProps()
    {
      appearancesSmall = new ToolAppearances(this);
      appearancesLarge = new ToolAppearances(this);
    }

    public string Caption
    {
      get { return caption ?? string.Empty; }
      set { caption = value; Changed(); }
    }

    public string CustomizerCaption
    {
      get { return customizerCaption ?? Caption; }
      set { customizerCaption = value; }
    }

    public string ToolTipText
    {
      get { return toolTipText ?? string.Empty; }
      set { toolTipText = value; Changed(); }
    }

    public bool Enabled
    {
      get { return enabled; }
      set { enabled = value; Changed(); }
    }

    public bool Visible
    {
      get { return visible; }
      set { visible = value; Changed(); }
    }

    public Shortcut Shortcut
    {
      get { return shortcut; }
      set { shortcut = value; Changed(); }
    }

    public ToolDisplayStyle DisplayStyle
    {
      get { return displayStyle; }
      set { displayStyle = value; Changed(); }
    }

    public string Category { get; set; }

    public object Tag { get; set; }

    public ToolAppearances AppearancesSmall
    {
      get { return appearancesSmall; }
    }

    public ToolAppearances AppearancesLarge
    {
      get { return appearancesLarge; }
    }

    internal void AddUser(ToolBase tool)
    {
      if (!users.Contains(tool))
        users.Add(tool);
    }

    internal IEnumerable<ToolBase> Users
    {
      get { return users.ToArray(); }
    }

    internal void Changed()
    {
      foreach (ToolBase tool in users.ToArray())
        tool.SyncItems();
    }
  }
}
