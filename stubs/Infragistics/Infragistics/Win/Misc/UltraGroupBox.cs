// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
  /// <summary>A group box.</summary>
  public class UltraGroupBox : GroupBox, ISupportInitialize
  {
    public GroupBoxViewStyle ViewStyle { get; set; }

    public GroupBoxBorderStyle BorderStyle { get; set; }

    public Color BackColorInternal
    {
      get { return BackColor; }
      set { BackColor = value; }
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }
  }
}
