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
  /// <summary>Saved layouts of a grid (plain data).</summary>
  public class LayoutsCollection : IEnumerable<UltraGridLayout>, IEnumerable
  {
    private readonly List<UltraGridLayout> layouts = new List<UltraGridLayout>();

    public int Count
    {
      get { return layouts.Count; }
    }

    public UltraGridLayout this[int index]
    {
      get { return layouts[index]; }
    }

    public int Add(UltraGridLayout layout)
    {
      layouts.Add(layout);
      return layouts.Count - 1;
    }

    public IEnumerator<UltraGridLayout> GetEnumerator()
    {
      return layouts.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return layouts.GetEnumerator();
    }
  }
}
