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
  /// <summary>The font settings of an appearance: plain data, applied where a control takes a font.</summary>
  public class FontData
  {
    public DefaultableBoolean Bold { get; set; }

    /// <summary>Bold as text ("True", "False" or "Default"), as the designer writes it.</summary>
    public string BoldAsString
    {
      get { return Bold.ToString(); }
      set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
    }
    public DefaultableBoolean Italic { get; set; }
    public DefaultableBoolean Underline { get; set; }
    public string Name { get; set; }
  }
}
