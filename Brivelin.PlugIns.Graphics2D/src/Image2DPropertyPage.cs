/*
 * Edits an image shape's dimensions and previews its look on a dialog page whose Data object holds
 * the properties. OnInitDialogPage gives the two preview controls the line and fill settings of
 * Data. UpdateDialogData copies width, height, the aspect-ratio flag and the kept side between
 * Data and the editors, in either direction. previewPanel_Paint draws the shape kind with its
 * current fill and outline. A shared updatingDialogData flag stops the radio button handlers and
 * UpdateDialogData from reacting to each other while controls are set in code. When the aspect
 * ratio is kept, the side that is not kept is recomputed from the image ratio and its editor is
 * disabled.
 */
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Controls;
using System.Windows.Forms;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Graphics2D
{
  public partial class Image2DPropertyPage : CyUserDialogPage
  {
    /// <summary>
    /// Child controls of the page; InitializeComponent in the designer part creates them, applies
    /// their layout from resources and wires the Paint and CheckedChanged handlers.
    /// </summary>
    private System.Windows.Forms.GroupBox grpFillProps;
    private System.Windows.Forms.Panel previewPanel;
    private FillPropertiesPreview prvFillProperties;
    private LinePropertiesPreview prvLineProperties;
    private System.Windows.Forms.Label lblFilling;
    private System.Windows.Forms.Label lblBorder;
    private System.Windows.Forms.GroupBox grpDimensions;
    private System.Windows.Forms.Label lblHeight;
    private NumericEditor numHeight;
    private NumericEditor numWidth;
    private System.Windows.Forms.Label lblWidth;
    private System.Windows.Forms.RadioButton optKeepWidth;
    private System.Windows.Forms.CheckBox chkKeepAspectRatio;
    private System.Windows.Forms.RadioButton optKeepHeight;

    public Image2DPropertyPage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Control cleanup.
    /// </summary>
    /// <param name="disposing">True if managed resources should be disposed.</param>
    protected override void Dispose(bool disposing)
    {
      // Only an explicit dispose releases the designer container; the finalizer path leaves
      // managed objects to the base class.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
    {
      // The previews receive the line and fill settings before base initialization runs;
      // previewPanel_Paint calls CreateBrush and CreatePen on these objects, so it relies on this
      // assignment having run with Filled2DProperties data.
      Filled2DProperties props = Data as Filled2DProperties;
      if (props != null)
      {
        prvLineProperties.LineProperties = props.LineProps;
        prvFillProperties.FillProperties = props.FillProps;
      }
      base.OnInitDialogPage(sender, e);
    }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // While the flag is set, further calls return Null without touching Data or the controls.
      if (updatingDialogData)
      {
        return UpdateDialogDataResult.Null;
      }
      // A page whose Data is not an Image2DProperties reports Ignored and changes nothing.
      Image2DProperties props = Data as Image2DProperties;
      if (props == null)
      {
        return UpdateDialogDataResult.Ignored;
      }

      updatingDialogData = true;
      UpdateDialogDataResult res;
      // False loads the controls from Data and asks for a redraw; true stores the editor values
      // and radio state back into Data.
      if (!updateDialogData)
      {
        //members => controls
        numWidth.Value = props.Width;
        numHeight.Value = props.Height;
        chkKeepAspectRatio.Checked = props.KeepAspectRatio;
        // Both buttons are set in code so exactly one is checked, and the flag makes their
        // CheckedChanged handlers return at once.
        optKeepWidth.Checked = props.KeepWidth;
        optKeepHeight.Checked = !props.KeepWidth;
        res = UpdateDialogDataResult.Success_Redraw;
      }
      else
      {
        //controls => members
        props.Width = numWidth.Value;
        props.Height = numHeight.Value;
        props.KeepAspectRatio = chkKeepAspectRatio.Checked;
        props.KeepWidth = optKeepWidth.Checked;
        res = UpdateDialogDataResult.Success;
      }
      // With the aspect ratio kept, the recomputed side is written back into its editor. For
      // example, a kept width of 4 with ratio 2 puts 2 into the height editor.
      if (Image2DPropertyPage.UpdateDimensionsFromAspectRatio(props))
      {
        //keep aspect ratio triggers new width, height value
        numWidth.Value = props.Width;
        numHeight.Value = props.Height;
      }
      // Enabling is refreshed after every transfer, so the disabled editor always matches the side
      // being recomputed.
      EnableDimControls(props);
      updatingDialogData = false;
      return res;
    }

    /// <summary>
    /// Keeps the two radio buttons opposite each other. The flag makes the other button's handler
    /// return at once, and only after that is the change reported to the dialog.
    /// </summary>
    private void optKeepWidth_CheckedChanged(object sender, System.EventArgs e)
    {
      if (updatingDialogData)
      {
        return;
      }
      updatingDialogData = true;
      optKeepHeight.Checked = !optKeepWidth.Checked;
      updatingDialogData = false;
      OnDialogPageChanged(optKeepWidth, null);
    }

    /// <summary>
    /// Mirror of the width handler, with the roles of the two buttons swapped.
    /// </summary>
    private void optKeepHeight_CheckedChanged(object sender, System.EventArgs e)
    {
      if (updatingDialogData)
      {
        return;
      }
      updatingDialogData = true;
      optKeepWidth.Checked = !optKeepHeight.Checked;
      updatingDialogData = false;
      OnDialogPageChanged(optKeepHeight, null);
    }

    /// <summary>
    /// A preview change is reported as a non-visual parameter change, and the panel is repainted
    /// with the new settings.
    /// </summary>
    private void prvLineProperties_OnPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
    {
      base.OnNonVisualParamChanged(sender, e);
      previewPanel.Invalidate();
    }

    private void prvFillProperties_OnPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
    {
      base.OnNonVisualParamChanged(sender, e);
      previewPanel.Invalidate();
    }

    /// <summary>
    /// Draws the shape kind of Data in the panel's visible area. The fill comes first, inset 11
    /// pixels, then the outline inset 10 pixels, so the outline sits one pixel outside the fill.
    /// </summary>
    private void previewPanel_Paint(object sender, PaintEventArgs e)
    {
      Filled2DProperties polyPara = Data as Filled2DProperties;
      if (polyPara == null)
      {
        return;
      }
      System.Drawing.Graphics graph = e.Graphics;
      System.Drawing.RectangleF panelRect = graph.VisibleClipBounds;

      // A null brush skips only the fill; a null pen further down ends painting without an
      // outline.
      using (System.Drawing.Brush fillBrush = prvFillProperties.FillProperties.CreateBrush())
      {
        if (fillBrush != null)
        {
          switch (polyPara.Filled2DType)
          {
            case Filled2DType.Rectangle:
              // For a 200 by 100 panel at the origin the fill covers (11, 11, 178, 78), and the
              // outline later frames (10, 10, 180, 80).
              graph.FillRectangle(fillBrush, panelRect.Left + 11, panelRect.Top + 11, panelRect.Width - 22, panelRect.Height - 22);
              break;
            case Filled2DType.Concave:
              // The concave sample is an L shape with the bottom-right quarter cut out. The fill's
              // notch corner sits one pixel up and left of the outline's (width/2, height/2), so
              // the fill stays inside the outline.
              int left = (int) panelRect.Left;
              int top = (int) panelRect.Top;
              int height = (int) panelRect.Height;
              int width = (int) panelRect.Width;
              System.Drawing.Point[] points =
              {
                new System.Drawing.Point(left + 11, top + 11),
                new System.Drawing.Point(left + 11, top + height - 11),
                new System.Drawing.Point(left + width / 2 - 1, top + height - 11),
                new System.Drawing.Point(left + width / 2 - 1, top + height / 2 - 1),
                new System.Drawing.Point(left + width - 11, top + height / 2 - 1),
                new System.Drawing.Point(left + width - 11, top + 11)
              };
              graph.FillPolygon(fillBrush, points);
              break;
            case Filled2DType.Circle:
              // The circle uses the smaller side. For 200 by 100 the fill diameter is 100 - 22 =
              // 78, centered at (100, 50), so the fill starts at (61, 11).
              int diameter = (int) panelRect.Width - 22;
              if (panelRect.Height < panelRect.Width)
              {
                diameter = (int) panelRect.Height - 22;
              }

              System.Drawing.Point center = new System.Drawing.Point((int) panelRect.Left + (int) panelRect.Width / 2, (int) panelRect.Top + (int) panelRect.Height / 2);
              graph.FillEllipse(fillBrush, center.X - diameter / 2, center.Y - diameter / 2, diameter, diameter);
              break;
            case Filled2DType.Ellipse:
              graph.FillEllipse(fillBrush, panelRect.Left + 11, panelRect.Top + 11, panelRect.Width - 22, panelRect.Height - 22);
              break;
            case Filled2DType.Pie:
              // The pie starts at 45 degrees and sweeps 145 degrees, with angles measured
              // clockwise from the x axis as in GDI+.
              graph.FillPie(fillBrush, panelRect.Left + 11, panelRect.Top + 11, panelRect.Width - 22, panelRect.Height - 22, 45, 145);
              break;
          }
        }
      }

      using (System.Drawing.Pen pen = prvLineProperties.LineProperties.CreatePen(graph))
      {
        if (pen == null)
        {
          return;
        }
        switch (polyPara.Filled2DType)
        {
          case Filled2DType.Rectangle:
            graph.DrawRectangle(pen, panelRect.Left + 10, panelRect.Top + 10, panelRect.Width - 20, panelRect.Height - 20);
            break;
          case Filled2DType.Concave:
            int left = (int) panelRect.Left;
            int top = (int) panelRect.Top;
            int height = (int) panelRect.Height;
            int width = (int) panelRect.Width;
            System.Drawing.Point[] points =
            {
              new System.Drawing.Point(left + 10, top + 10),
              new System.Drawing.Point(left + 10, top + height - 10),
              new System.Drawing.Point(left + width / 2, top + height - 10),
              new System.Drawing.Point(left + width / 2, top + height / 2),
              new System.Drawing.Point(left + width - 10, top + height / 2),
              new System.Drawing.Point(left + width - 10, top + 10)
            };
            graph.DrawPolygon(pen, points);
            break;
          case Filled2DType.Circle:
            // The outline circle uses 20 instead of 22; for 200 by 100 its diameter is 80 and it
            // starts at (60, 10).
            int diameter = (int) panelRect.Width - 20;
            if (panelRect.Height < panelRect.Width)
            {
              diameter = (int) panelRect.Height - 20;
            }

            System.Drawing.Point center = new System.Drawing.Point((int) panelRect.Left + (int) panelRect.Width / 2, (int) panelRect.Top + (int) panelRect.Height / 2);
            graph.DrawEllipse(pen, center.X - diameter / 2, center.Y - diameter / 2, diameter, diameter);
            break;
          case Filled2DType.Ellipse:
            graph.DrawEllipse(pen, panelRect.Left + 10, panelRect.Top + 10, panelRect.Width - 20, panelRect.Height - 20);
            break;
          case Filled2DType.Pie:
            graph.DrawPie(pen, panelRect.Left + 10, panelRect.Top + 10, panelRect.Width - 20, panelRect.Height - 20, 45, 145);
            break;
        }
      }
    }

    /// <summary>
    /// With the aspect ratio kept, only the kept side's editor accepts input and the radio buttons
    /// choose that side. Otherwise both editors are free and the radio buttons are disabled, since
    /// no side is derived.
    /// </summary>
    private void EnableDimControls(Image2DProperties props)
    {
      if (props != null && props.KeepAspectRatio)
      {
        numWidth.Enabled = props.KeepWidth;
        numHeight.Enabled = !props.KeepWidth;
        optKeepWidth.Enabled = true;
        optKeepHeight.Enabled = true;
      }
      else
      {
        numWidth.Enabled = true;
        numHeight.Enabled = true;
        optKeepWidth.Enabled = false;
        optKeepHeight.Enabled = false;
      }
    }

    /// <summary>
    /// Derives the side that is not kept from the image aspect ratio, taken as width over height,
    /// and returns whether Data changed. A kept width of 4 with ratio 2 gives height 2; a kept
    /// height of 3 with ratio 1.5 gives width 4.5. Returns false when Data is null or the ratio is
    /// not kept.
    /// </summary>
    private static bool UpdateDimensionsFromAspectRatio(Image2DProperties props)
    {
      if (props == null || !props.KeepAspectRatio)
      {
        return false;
      }
      if (props.KeepWidth)
      {
        props.Height = props.Width / props.FillProps.GetImageAspectRatio();
      }
      else
      {
        props.Width = props.Height * props.FillProps.GetImageAspectRatio();
      }
      return true;
    }
  }
}
