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
  /// <summary>The small toolbar above the ribbon's tabs.</summary>
  public class QuickAccessToolbar : IToolsOwner
  {
    private readonly Ribbon ribbon;
    private readonly ToolsCollection tools;
    internal ToolStrip strip;

    internal QuickAccessToolbar(Ribbon ribbon)
    {
      this.ribbon = ribbon;
      tools = new ToolsCollection(this);
    }

    public ToolsCollection Tools
    {
      get { return tools; }
    }

    public bool Visible { get; set; } = true;

    UltraToolbarsManager IToolsOwner.Manager
    {
      get { return ribbon.Manager; }
    }

    IEnumerable<KeyValuePair<ToolStrip, bool>> IToolsOwner.Strips
    {
      get
      {
        if (strip != null)
          yield return new KeyValuePair<ToolStrip, bool>(strip, false);
      }
    }
  }
}
