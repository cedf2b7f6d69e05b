/*
 * Dialog page that shows and edits the colour of a 2D point, taken from the LineColor of its
 * LineProps. UpdateDialogData copies the colour one way or the other, depending on its flag.
 * Colour changes in the selector are reported to the dialog as data changes.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls.ColorSelection;

namespace Brivelin.PlugIns.Graphics2D
{
  /// <summary>
  /// Dialog page of a 2D point: the colour it is drawn in.
  /// </summary>
  public class Point2DPropertyPage : CyUserDialogPage
  {
    private Label lblColor;
    private ColorSelector colColor;

    public Point2DPropertyPage()
    {
      InitializeComponent();
    }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // Guards against re-entry: setting colColor.Color below raises ColorChanged, which reports a
      // change to the dialog while the update is still running.
      if (updatingDialogData)
      {
        return UpdateDialogDataResult.None;
      }
      Point2DProperties p = Data as Point2DProperties;
      // Data that is not Point2DProperties, or that has no LineProps, is reported as a get-data
      // error.
      if (p == null || p.LineProps == null)
      {
        return UpdateDialogDataResult.GetDataErrorOccurred;
      }
      updatingDialogData = true;
      UpdateDialogDataResult result;
      // False copies data to the dialog; true copies the dialog back into the data.
      if (updateDialogData == false)
      {
        colColor.Color = p.LineProps.LineColor;
        result = UpdateDialogDataResult.DataToDialog;
      }
      else
      {
        p.LineProps.LineColor = colColor.Color;
        result = UpdateDialogDataResult.DialogToData;
      }
      updatingDialogData = false;
      return result;
    }

    /// <summary>
    /// Every colour change is passed on to the dialog as DataChanged.
    /// </summary>
    private void colColor_ColorChanged(object sender, EventArgs e)
    {
      OnDialogPageChanged(sender, new CyDialogChangeEventArgs(DialogChangeReason.DataChanged, e));
    }

    private void InitializeComponent()
    {
      this.lblColor = new Label();
      this.colColor = new ColorSelector();
      this.SuspendLayout();
      this.lblColor.Location = new System.Drawing.Point(8, 12);
      this.lblColor.Size = new System.Drawing.Size(100, 20);
      this.lblColor.Text = ResourceHelper.GetString("strColor");
      this.colColor.Location = new System.Drawing.Point(112, 8);
      this.colColor.Size = new System.Drawing.Size(60, 24);
      this.colColor.ColorChanged += new EventHandler(this.colColor_ColorChanged);
      this.Controls.Add(this.lblColor);
      this.Controls.Add(this.colColor);
      this.Name = "Point2DPropertyPage";
      this.Size = new System.Drawing.Size(300, 60);
      this.ResumeLayout(false);
    }
  }
}
