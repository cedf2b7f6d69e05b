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
  /// <summary>A list of values to choose from, with the index of the chosen one.</summary>
  public class ValueList
  {
    private readonly ValueListItemsCollection valueListItems = new ValueListItemsCollection();

    public ValueList()
    {
    }

    public ValueListItemsCollection ValueListItems
    {
      get { return valueListItems; }
    }

    public int SelectedIndex { get; set; } = -1;

    public string Key { get; set; }
  }
}
