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
  /// <summary>The header of a column; its caption is the grid column's header text.</summary>
  public class ColumnHeader
  {
    private readonly UltraGridColumn column;
    private string caption;

    internal ColumnHeader(UltraGridColumn column)
    {
      this.column = column;
    }

    public string Caption
    {
      get { return caption ?? column.Key; }
      set
      {
        caption = value;
        column.Apply();
      }
    }

    public int VisiblePosition { get; set; }
  }
}
