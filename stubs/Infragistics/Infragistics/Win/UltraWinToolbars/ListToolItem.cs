// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>One entry of a list tool: a key, the text shown and a value.</summary>
  public class ListToolItem : KeyedSubObjectBase
  {
    public ListToolItem(string key) : base(key)
    {
    }

    public ListToolItem(string key, string text) : base(key)
    {
      Text = text;
    }

    public string Text { get; set; }

    public object Value { get; set; }

    public bool Checked { get; set; }
  }
}
