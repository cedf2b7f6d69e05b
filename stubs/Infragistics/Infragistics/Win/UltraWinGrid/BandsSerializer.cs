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
  /// <summary>Adds the bands that the designer describes to a layout.</summary>
  public class BandsSerializer
  {
    private readonly UltraGridLayout layout;

    internal BandsSerializer(UltraGridLayout layout)
    {
      this.layout = layout;
    }

    public void Add(UltraGridBand band)
    {
      layout.Bands.Add(band);
    }
  }
}
