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
  /// <summary>The events of the toolbars manager that its event manager switches on and off.</summary>
  public enum ToolbarEventIds
  {
    ToolClick,
    CheckedChanged,
    ToolValueChanged,
    ToolKeyUp,
    ToolbarModified,
    BeforeToolbarListDropdown
  }
}
