// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinOptionSet
{
  /// <summary>Gives the namespace Infragistics.Win.UltraWinOptionSet, which a part names in a using
  /// directive (its option sets are Infragistics.Win.UltraWinEditors.UltraOptionSet).</summary>
  internal static class NamespaceMarker
  {
  }
}
