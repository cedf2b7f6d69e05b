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
  /// <summary>A named group of state buttons (plain data: no tool of the parts joins one).</summary>
  public class OptionSet : KeyedSubObjectBase
  {
    public OptionSet(string key) : base(key)
    {
    }

    public bool AllowAllUp { get; set; } = true;
  }
}
