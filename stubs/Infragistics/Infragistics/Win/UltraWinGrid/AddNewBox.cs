// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
  /// <summary>The box for adding rows (plain data; the stand-in grid shows none).</summary>
  public class AddNewBox
  {
    public UIElementBorderStyle BorderStyle { get; set; }
    public UIElementButtonStyle ButtonStyle { get; set; }
    public Appearance ButtonAppearance { get; set; } = new Appearance();
  }
}
