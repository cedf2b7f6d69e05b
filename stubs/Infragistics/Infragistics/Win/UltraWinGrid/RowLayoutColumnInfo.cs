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
  /// <summary>Where a column sits in a row layout (plain data).</summary>
  public class RowLayoutColumnInfo
  {
    public int OriginX { get; set; }
    public int OriginY { get; set; }
    public int SpanX { get; set; }
    public int SpanY { get; set; }
  }
}
