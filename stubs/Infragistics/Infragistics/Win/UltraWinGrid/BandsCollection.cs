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
  /// <summary>The bands of a layout, by index or key.</summary>
  public class BandsCollection : KeyedCollection<UltraGridBand>
  {
    private readonly UltraGridLayout layout;

    internal BandsCollection(UltraGridLayout layout)
    {
      this.layout = layout;
    }

    internal void Add(UltraGridBand band)
    {
      band.layout = layout;
      List.Add(band);
      foreach (UltraGridColumn column in band.Columns)
        column.Apply();
    }

    internal void Clear()
    {
      List.Clear();
    }
  }
}
