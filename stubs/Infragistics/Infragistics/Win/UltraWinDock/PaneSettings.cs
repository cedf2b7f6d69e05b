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
  /// <summary>The settings of a pane (plain data).</summary>
  public class PaneSettings
  {
    private readonly Appearance appearance = new Appearance();

    public Appearance Appearance
    {
      get { return appearance; }
    }
  }
}
