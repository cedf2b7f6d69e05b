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
  public class ToolClickEventArgs : EventArgs
  {
    public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem)
    {
      Tool = tool;
      ListToolItem = listToolItem;
    }

    public ToolBase Tool { get; private set; }

    public ListToolItem ListToolItem { get; private set; }
  }
}
