// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
  /// <summary>A pane of the dock manager, with a key and a caption.</summary>
  public abstract class DockablePaneBase : KeyedSubObjectBase
  {
    private readonly PaneSettings settings = new PaneSettings();
    private string text;
    internal DockableGroupPane parent;

    protected DockablePaneBase(string key) : base(key)
    {
    }

    public string Text
    {
      get { return text ?? Key; }
      set { text = value; OnTextChanged(); }
    }

    public PaneSettings Settings
    {
      get { return settings; }
    }

    public Size Size { get; set; }

    public Size FlyoutSize { get; set; }

    public bool Pinned { get; set; } = true;

    public DockableGroupPane Parent
    {
      get { return parent; }
    }

    internal virtual void OnTextChanged()
    {
    }
  }
}
