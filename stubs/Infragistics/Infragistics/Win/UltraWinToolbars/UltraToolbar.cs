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
  /// <summary>A toolbar of the manager: a real ToolStrip (a MenuStrip for the main menu bar) holding an
  /// item for each of its tools.</summary>
  public class UltraToolbar : KeyedSubObjectBase, IToolsOwner
  {
    private readonly ToolsCollection tools;
    private readonly ToolbarSettings settings = new ToolbarSettings();
    private bool visible = true;
    private bool isMainMenuBar;
    private string text;
    private ToolStrip strip;
    internal UltraToolbarsManager manager;

    public UltraToolbar(string key) : base(key)
    {
      tools = new ToolsCollection(this);
    }

    public ToolsCollection Tools
    {
      get { return tools; }
    }

    /// <summary>The tools placed on this toolbar (the same collection as Tools).</summary>
    public ToolsCollection NonInheritedTools
    {
      get { return tools; }
    }

    public ToolbarSettings Settings
    {
      get { return settings; }
    }

    public UltraToolbarsManager ToolbarsManager
    {
      get { return manager; }
    }

    public string Text
    {
      get { return text ?? Key; }
      set
      {
        text = value;
        if (strip != null)
          strip.Text = Text;
      }
    }

    public bool Visible
    {
      get { return visible; }
      set
      {
        visible = value;
        if (strip != null)
          strip.Visible = value;
        if (manager != null)
          manager.ArrangeToolbars();
      }
    }

    /// <summary>Whether this toolbar is the main menu bar (a MenuStrip); a change makes a new strip.</summary>
    public bool IsMainMenuBar
    {
      get { return isMainMenuBar; }
      set
      {
        if (isMainMenuBar == value)
          return;
        isMainMenuBar = value;
        if (strip != null)
        {
          DropStrip();
          if (manager != null)
            manager.ArrangeToolbars();
        }
      }
    }

    public bool IsStockToolbar { get; set; }

    public bool ShowInToolbarList { get; set; } = true;

    public DockedPosition DockedPosition { get; set; }

    public int DockedRow { get; set; }

    public int DockedColumn { get; set; }

    public Point FloatingLocation { get; set; }

    public Size FloatingSize { get; set; }

    /// <summary>The strip that shows this toolbar, once the manager is docked within its container.</summary>
    public ToolStrip ToolStrip
    {
      get { return strip; }
    }

    UltraToolbarsManager IToolsOwner.Manager
    {
      get { return manager; }
    }

    IEnumerable<KeyValuePair<ToolStrip, bool>> IToolsOwner.Strips
    {
      get
      {
        if (strip != null)
          yield return new KeyValuePair<ToolStrip, bool>(strip, strip is MenuStrip);
      }
    }

    internal ToolStrip EnsureStrip()
    {
      if (strip == null)
      {
        strip = isMainMenuBar ? new MenuStrip() : new ToolStrip();
        strip.Name = Key;
        strip.Text = Text;
        strip.Tag = this;
        strip.Visible = visible;
        if (DockedPosition == DockedPosition.Left || DockedPosition == DockedPosition.Right)
          strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
        ToolsCollection.Fill(strip, tools, strip is MenuStrip);
      }
      return strip;
    }

    /// <summary>Takes the strip out of its container (not disposed: a click on one of its items may be
    /// what removes it).</summary>
    internal void DropStrip()
    {
      if (strip != null)
      {
        if (strip.Parent != null)
          strip.Parent.Controls.Remove(strip);
        strip = null;
      }
    }
  }
}
