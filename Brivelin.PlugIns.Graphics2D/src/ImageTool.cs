/*
 * Places image objects by spanning a rectangle, with all uses of the tool sharing one
 * Image2DProperties object. GetFileName lets the user pick the image path stored on those
 * properties. CreateBaseRect writes the spanned size into the same object and builds the image
 * from it, and OnDeactivate clears the path again.
 */
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyUtil.IO;
using System;
using Brivelin.CyCore;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.Graphics2D
{
  public class ImageTool : RectTool
  {
    private readonly Image2DProperties imgProps;

    public ImageTool(Document doc, BFoil foil, string undoText, int nPoints, ToolRectangle.RectType rectType)
      : base(doc, foil, undoText, nPoints, rectType)
    {
      restrictToWorkingPlane = false;
      // Uses the properties registered for BaseImage; a fresh rectangle-type set is created only
      // when none is registered.
      imgProps = (Image2DProperties) Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof (BaseImage));
      if (imgProps == null)
      {
        imgProps = new Image2DProperties(typeof (BaseImage), 0, Filled2DType.Rectangle);
      }
      if (cursor == null)
      {
        CreateDefaultCursor(false);
      }
    }

    public override void OnDeactivate(Result result)
    {
      base.OnDeactivate(result);
      // The chosen image path is dropped when the tool ends, so a later use starts without an
      // image until GetFileName sets one.
      imgProps.FillProps.ImagePath = null;
    }

    public bool GetFileName()
    {
      CyOpenFileDialog imgOpenDialog = new CyOpenFileDialog(CyFileType.Image);
      if (imgOpenDialog.ShowDialog(Brivelin.CyCore.Application.MDIWindow) == DialogResult.OK)
      {
        FillProperties fillProps = imgProps.FillProps;
        if (fillProps == null)
        {
          return false;
        }

        try
        {
          // The path is stored relative to the image default paths when GetRelativePath returns
          // one, and as the chosen file otherwise.
          string imagePath = IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetRelativePath(imgOpenDialog.ChosenFile) ?? imgOpenDialog.ChosenFile;
          fillProps.ImagePath = imagePath;
        }
        catch (OutOfMemoryException ex)
        {
          // An OutOfMemoryException here is logged as an unusable image format, which is how GDI+
          // reports unreadable image files.
          Logging.Log(this, new BaseException("No valid image format.", ex));
          return false;
        }
        catch (Exception ex)
        {
          Logging.Log(this, ex);
          return false;
        }
        // True only when the dialog was confirmed and the path was assigned without an exception.
        return true;
      }
      return false;
    }

    protected override BaseRect CreateBaseRect(bool viewSpecific, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, bool showUserMessage)
    {
      // Height is the p1 to p2 edge and width the p1 to p4 edge. For example, p1 (0,0), p2 (0,3)
      // and p4 (5,0) give height 3 and width 5.
      double imgHeight = p1.GetDistanceTo(p2);
      double imgWidth = p1.GetDistanceTo(p4);
      // A near-zero side produces no object, and the message box appears only when showUserMessage
      // is set.
      if (Util.NearZero(imgHeight) || Util.NearZero(imgWidth))
      {
        if (showUserMessage)
        {
          MessageBox.Show(null, ResourceHelper.GetString("msgBoxZeroSize"), ResourceHelper.GetString("strUserValidationTitle"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return null;
      }

      imgProps.Height = imgHeight;
      imgProps.Width = imgWidth;
      return new BaseImage(document, viewSpecific, p1, p2, p3, p4, imgProps, true);
    }
  }
}
