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
  public class ToolbarModifiedEventArgs : EventArgs
  {
    public ToolbarModifiedEventArgs(UltraToolbar toolbar, ToolbarChangeType toolbarChangeType)
    {
      Toolbar = toolbar;
      ToolbarChangeType = toolbarChangeType;
    }

    public UltraToolbar Toolbar { get; private set; }

    public ToolbarChangeType ToolbarChangeType { get; private set; }
  }
}
