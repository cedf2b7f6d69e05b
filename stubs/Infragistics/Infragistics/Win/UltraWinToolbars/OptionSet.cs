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
  /// <summary>A group of state buttons of which one at most is checked.</summary>
  public class OptionSet : KeyedSubObjectBase
  {
    public OptionSet(string key) : base(key)
    {
    }

    public bool AllowAllUp { get; set; } = true;
  }
}
