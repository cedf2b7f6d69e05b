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
  /// <summary>The columns of a band, by index or key.</summary>
  public class ColumnsCollection : KeyedCollection<UltraGridColumn>
  {
    private readonly UltraGridBand band;

    internal ColumnsCollection(UltraGridBand band)
    {
      this.band = band;
    }

    /// <summary>The columns bound to the data (all columns of the stand-in).</summary>
    public int BoundColumnsCount
    {
      get { return List.Count; }
    }

    public UltraGridColumn Add(string key)
    {
      UltraGridColumn column = new UltraGridColumn(key);
      Add(column);
      return column;
    }

    internal void Add(UltraGridColumn column)
    {
      column.band = band;
      List.Add(column);
      column.Apply();
    }

    public void AddRange(object[] columns)
    {
      foreach (object column in columns)
      {
        UltraGridColumn gridColumn = column as UltraGridColumn;
        if (gridColumn != null)
          Add(gridColumn);
      }
    }

    internal void Clear()
    {
      List.Clear();
    }
  }
}
