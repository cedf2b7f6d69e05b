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
  /// <summary>Switches the manager's events on and off (all are on at first).</summary>
  public class ToolbarsEventManager
  {
    private readonly HashSet<ToolbarEventIds> disabled = new HashSet<ToolbarEventIds>();

    public void SetEnabled(ToolbarEventIds eventId, bool enabled)
    {
      if (enabled)
        disabled.Remove(eventId);
      else
        disabled.Add(eventId);
    }

    public bool IsEnabled(ToolbarEventIds eventId)
    {
      return !disabled.Contains(eventId);
    }
  }
}
