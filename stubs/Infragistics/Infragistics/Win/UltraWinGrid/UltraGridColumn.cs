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
  /// <summary>A column of a band. A column of the first band shows as the grid's column bound to the
  /// property of the same name (header text, visibility and width).</summary>
  public class UltraGridColumn : KeyedSubObjectBase
  {
    private readonly ColumnHeader header;
    private readonly RowLayoutColumnInfo rowLayoutColumnInfo = new RowLayoutColumnInfo();
    private bool hidden;
    private int width;
    internal UltraGridBand band;

    public UltraGridColumn(string key) : base(key)
    {
      header = new ColumnHeader(this);
    }

    public ColumnHeader Header
    {
      get { return header; }
    }

    public RowLayoutColumnInfo RowLayoutColumnInfo
    {
      get { return rowLayoutColumnInfo; }
    }

    public Appearance CellAppearance { get; set; } = new Appearance();

    public bool Hidden
    {
      get { return hidden; }
      set
      {
        hidden = value;
        Apply();
      }
    }

    public int Width
    {
      get { return width; }
      set
      {
        width = value;
        Apply();
      }
    }

    /// <summary>The grid column that shows this column, or null.</summary>
    internal DataGridViewColumn GridColumn
    {
      get
      {
        UltraGrid grid = band != null ? band.Grid : null;
        if (grid == null || band.Index != 0)
          return null;
        foreach (DataGridViewColumn column in grid.Columns)
          if (string.Equals(column.DataPropertyName, Key, StringComparison.OrdinalIgnoreCase) || string.Equals(column.Name, Key, StringComparison.OrdinalIgnoreCase))
            return column;
        return null;
      }
    }

    internal void Apply()
    {
      DataGridViewColumn column = GridColumn;
      if (column == null)
        return;
      column.HeaderText = Header.Caption;
      column.Visible = !hidden;
      if (width > 0)
        column.Width = width;
    }
  }
}
