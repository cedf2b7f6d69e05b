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
  /// <summary>One entry of a value list: a value and the text shown for it.</summary>
  public class ValueListItem
  {
    private Appearance appearance = new Appearance();

    public ValueListItem()
    {
    }

    public ValueListItem(object dataValue)
    {
      DataValue = dataValue;
    }

    public ValueListItem(object dataValue, string displayText)
    {
      DataValue = dataValue;
      DisplayText = displayText;
    }

    public object DataValue { get; set; }

    private string displayText;

    public string DisplayText
    {
      get { return displayText ?? (DataValue != null ? DataValue.ToString() : string.Empty); }
      set { displayText = value; }
    }

    public object Tag { get; set; }

    public string ForceApplyResources { get; set; }

    public Appearance Appearance
    {
      get { return appearance; }
      set { appearance = value ?? new Appearance(); }
    }

    public override string ToString()
    {
      return DisplayText;
    }
  }
}
