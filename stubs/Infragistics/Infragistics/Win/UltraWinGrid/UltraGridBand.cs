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
  /// <summary>A band of the grid: the columns of one level of the data (the first band is the grid's
  /// own rows; the others are the lists that its rows hold).</summary>
  public class UltraGridBand : KeyedSubObjectBase
  {
    private readonly ColumnsCollection columns;
    private readonly UltraGridOverride bandOverride = new UltraGridOverride();
    internal UltraGridLayout layout;

    public UltraGridBand(string key, int parentIndex) : base(key)
    {
      ParentIndex = parentIndex;
      columns = new ColumnsCollection(this);
    }

    public int ParentIndex { get; private set; }

    public ColumnsCollection Columns
    {
      get { return columns; }
    }

    public UltraGridOverride Override
    {
      get { return bandOverride; }
    }

    public bool HeaderVisible { get; set; }

    public RowLayoutStyle RowLayoutStyle { get; set; }

    public int LevelCount { get; set; } = 1;

    public int Indentation { get; set; }

    public int Index
    {
      get { return layout != null ? layout.Bands.IndexOf(this) : -1; }
    }

    internal UltraGrid Grid
    {
      get { return layout != null ? layout.Grid : null; }
    }
  }
}
