// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
  /// <summary>A text box.</summary>
  public class UltraTextEditor : TextBox, System.ComponentModel.ISupportInitialize
  {
    public void BeginInit() { }

    public void EndInit() { }

  }
}
