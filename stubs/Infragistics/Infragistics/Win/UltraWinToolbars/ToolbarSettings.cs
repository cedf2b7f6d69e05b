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
  /// <summary>The settings of a toolbar or a popup menu (plain data).</summary>
  public class ToolbarSettings
  {
    public DefaultableBoolean AllowCustomize { get; set; }
    public DefaultableBoolean AllowDockBottom { get; set; }
    public DefaultableBoolean AllowDockLeft { get; set; }
    public DefaultableBoolean AllowDockRight { get; set; }
    public DefaultableBoolean AllowDockTop { get; set; }
    public DefaultableBoolean AllowFloating { get; set; }
    public DefaultableBoolean AllowHiding { get; set; }
  }
}
