// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
  /// <summary>The controls shared by all tabs (kept out of the tab pages).</summary>
  public class UltraTabSharedControlsPage : Panel
  {
  }
}
