// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
  /// <summary>Settings of a layout or band (plain data).</summary>
  public class UltraGridOverride
  {
    public DefaultableBoolean RowSelectors { get; set; }
    public ShowExpansionIndicator ExpansionIndicator { get; set; }
    public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
    public RowSizing RowSizing { get; set; }
    public MultiCellSelectionMode MultiCellSelectionMode { get; set; }
    public HeaderStyle HeaderStyle { get; set; }
    public HeaderPlacement HeaderPlacement { get; set; }
    public Appearance CellAppearance { get; set; } = new Appearance();
    public Appearance CellButtonAppearance { get; set; } = new Appearance();
    public Appearance ActiveRowAppearance { get; set; } = new Appearance();
  }
}
