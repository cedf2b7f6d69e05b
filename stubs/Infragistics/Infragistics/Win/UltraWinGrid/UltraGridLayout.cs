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
  /// <summary>The layout of a grid: its bands and settings.</summary>
  public class UltraGridLayout
  {
    private readonly BandsCollection bands;
    private readonly BandsSerializer bandsSerializer;
    private readonly UltraGridOverride layoutOverride = new UltraGridOverride();
    private readonly AddNewBox addNewBox = new AddNewBox();
    private AutoFitStyle autoFitStyle;
    internal UltraGrid grid;

    public UltraGridLayout()
    {
      bands = new BandsCollection(this);
      bandsSerializer = new BandsSerializer(this);
    }

    public UltraGridLayout(string key) : this()
    {
      Key = key;
    }

    public string Key { get; set; }

    public BandsCollection Bands
    {
      get { return bands; }
    }

    public BandsSerializer BandsSerializer
    {
      get { return bandsSerializer; }
    }

    public UltraGridOverride Override
    {
      get { return layoutOverride; }
    }

    public AddNewBox AddNewBox
    {
      get { return addNewBox; }
    }

    public Appearance Appearance { get; set; } = new Appearance();

    public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; } = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();

    public RowConnectorStyle RowConnectorStyle { get; set; }

    public Color RowConnectorColor { get; set; }

    public UIElementBorderStyle BorderStyle { get; set; }

    public UIElementBorderStyle BorderStyleCaption { get; set; }

    public AutoFitStyle AutoFitStyle
    {
      get { return autoFitStyle; }
      set
      {
        autoFitStyle = value;
        // Setting this while a grid is attached re-lays that grid at once, but only
        // ResizeAllColumns has an effect: ExtendLastColumn is laid out like None in this stub,
        // unlike Infragistics, which stretches the last column to fill the grid.
        if (grid != null)
          grid.ApplyLayout();
      }
    }

    internal UltraGrid Grid
    {
      get { return grid; }
    }
  }
}
