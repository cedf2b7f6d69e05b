// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
  public enum GradientStyle
  {
    Default,
    None,
    Vertical,
    Horizontal,
    BackwardDiagonal,
    ForwardDiagonal,
    Elliptical,
    Rectangular,
    Circular
  }
}
