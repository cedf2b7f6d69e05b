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
  /// <summary>What holds a tools collection: the manager (root tools), a toolbar, a popup menu, a ribbon
  /// group, the quick access toolbar.</summary>
  internal interface IToolsOwner
  {
    UltraToolbarsManager Manager { get; }

    ToolsCollection Tools { get; }

    /// <summary>The strips that show the tools, each with whether it is a menu.</summary>
    IEnumerable<KeyValuePair<ToolStrip, bool>> Strips { get; }
  }
}
