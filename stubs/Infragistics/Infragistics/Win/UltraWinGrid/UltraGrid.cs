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
  /// <summary>The grid, over a DataGridView: it shows the rows of its data source; the columns of the first
  /// band are the grid's columns (those that hold lists of child rows are hidden). Without bands from the
  /// designer, the first band is made from the bound columns.</summary>
  public class UltraGrid : DataGridView
  {
    private readonly UltraGridLayout displayLayout = new UltraGridLayout();
    private readonly LayoutsCollection layouts = new LayoutsCollection();

    public UltraGrid()
    {
      displayLayout.grid = this;
      AllowUserToAddRows = false;
      ReadOnly = true;
    }

    public UltraGridLayout DisplayLayout
    {
      get { return displayLayout; }
    }

    public LayoutsCollection Layouts
    {
      get { return layouts; }
    }

    protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
    {
      base.OnDataBindingComplete(e);
      ApplyLayout();
    }

    internal void ApplyLayout()
    {
      foreach (DataGridViewColumn column in Columns)
        if (column.ValueType != null && column.ValueType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(column.ValueType))
          column.Visible = false;
      if (displayLayout.Bands.Count == 0 && Columns.Count > 0)
      {
        UltraGridBand band = new UltraGridBand(string.Empty, -1);
        foreach (DataGridViewColumn column in Columns)
          band.Columns.Add(new UltraGridColumn(string.IsNullOrEmpty(column.DataPropertyName) ? column.Name : column.DataPropertyName) { Hidden = !column.Visible });
        displayLayout.Bands.Add(band);
      }
      else if (displayLayout.Bands.Count > 0)
      {
        foreach (UltraGridColumn column in displayLayout.Bands[0].Columns)
          column.Apply();
      }
      AutoSizeColumnsMode = displayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
    }
  }
}
