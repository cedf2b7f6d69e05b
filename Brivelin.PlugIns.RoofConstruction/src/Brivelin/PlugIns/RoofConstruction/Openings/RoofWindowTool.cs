/*
 * Places a roof window on a roof covering. Initialize builds a template BaseRoofWindow from the
 * shared base property list, optionally sizing it from an object file, and wraps it in a roof
 * window cursor. UpdateCursor shows that template's opening outline while a valid insertion crease
 * is found, and a plain or "No" cursor otherwise. TransferPoint clones the template, positions the
 * clone at the current point plus the toggle offset, and inserts it as a child of the crease's
 * roof element. Initialize must run before UpdateCursor3D, because it sets cursoringObject and
 * cursor.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
  /// <summary>
  /// Werkzeug, um Dachfensters einzufügen
  /// </summary>
  public class RoofWindowTool : RoofElementTool, IFileBasedTool
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="doc">The parent document</param>
    /// <param name="foil">Optional: The foil to create the roof window in. If null the current foil of the parent document is used</param>
    public RoofWindowTool(Document doc, BFoil foil)
      : base(doc, foil, ResourceHelper.GetString("strRoofWindow"), (Brivelin.CyCore.Cursors.Cursor) null, default (Tool.ExclusiveMode), 1)
    {
      // Restricts snapping to roof covering objects.
      this.adjustAtObjectFlags = SnapOnObjectFlags.ROOF_COVERING;
    }

    /// <summary>
    /// Initialize the tool, optionally with an object file for the roof window
    /// </summary>
    /// <param name="fileName">the object file, may be empty</param>
    public void Initialize(string fileName)
    {
      // If no base properties are registered yet, a default set is added, so the window always
      // gets at least one.
      BasePropertiesCollList source = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof (BaseRoofWindow));
      if (source.Count == 0)
        source.Add((BaseProperties) new BaseRoofWindowProperties());
      // A null or empty fileName keeps the existing sizes and object file.
      if (!string.IsNullOrEmpty(fileName))
      {
        BaseRoofWindowProperties roofWindowProperties = source.GetTypedObject(typeof (BaseRoofWindowProperties)) as BaseRoofWindowProperties;
        if (roofWindowProperties != null)
        {
          roofWindowProperties.ObjectFile = fileName;
          // The null-conditional yields null when loading fails. The size is taken only when both
          // the x and z extents are non-zero, rounded to 4 decimals; for example, an x extent of
          // 0.784321 gives a width of 0.7843.
          Vector3 worldExtends = SceneManager.LoadSceneNode(fileName)?.GetWorldExtends();
          if (worldExtends != (Vector3) null && !Util.NearZero(worldExtends.x) && !Util.NearZero(worldExtends.z))
          {
            roofWindowProperties.Width = Util.Round(worldExtends.x, 4);
            roofWindowProperties.Height = Util.Round(worldExtends.z, 4);
          }
        }
      }
      // The template has no parent and no transform and sits at the origin. It only feeds the
      // cursor, so crease validation is switched off here and switched on again in each inserted
      // clone.
      BaseRoofWindow doorWindow = new BaseRoofWindow(this.document, (AECElement) null, (Transform3D) null, Vector3.zeroVector, (System.Collections.IList) source, true);
      doorWindow.AutoValidateRoofCrease = false;
      this.cursoringObject = (BaseObject) doorWindow;
      // The toggle offsets register the template's offsets, which TransferPoint later adds via
      // ToggleOffset.
      doorWindow.AddToggleOffsets(this.toggleOffsets, Modifications.UPDATE_ALL);
      RoofWindowCursor roofWindowCursor = new RoofWindowCursor((Brivelin.CyCore.Tools.Tool) this);
      roofWindowCursor.Cursor3D = doorWindow.GetVisualizationObject();
      this.cursor = (Brivelin.CyCore.Cursors.Cursor) roofWindowCursor;
      this.UpdateCursor((IViewMapGeo) null);
    }

    /// <summary>
    /// Update the cursor at the specified view map
    /// </summary>
    /// <param name="viewMap">the view map (e.g. plan, top view etc.)</param>
    protected override void UpdateCursor(IViewMapGeo viewMap)
    {
      RoofWindowCursor roofWindowCursor = this.cursor as RoofWindowCursor;
      if (roofWindowCursor == null)
        return;
      // Without a crease the cursor is the default pointer; with a crease but an invalid position
      // it is the "No" pointer. In both cases the 3D lines are cleared.
      if (this.InsertionRoofCrease == null || !this.ValidPosition)
      {
        ((Brivelin.CyCore.Cursors.Cursor) roofWindowCursor).Lines3DClear();
        roofWindowCursor.TypeOfCursor = CursorStandard.CursorType.LINES;
        if (this.InsertionRoofCrease != null)
          this.FormCursor = System.Windows.Forms.Cursors.No;
        else
          this.FormCursor = System.Windows.Forms.Cursors.Default;
      }
      else
      {
        BaseRoofWindow cursoringObject = this.cursoringObject as BaseRoofWindow;
        if (cursoringObject == null)
          return;
        this.FormCursor = System.Windows.Forms.Cursors.Default;
        Poly3ExList openingPolys = cursoringObject.GetOpeningPolys();
        if (openingPolys != null)
        {
          // The polygons are rotated about the origin, first around X and then around Z. The order
          // matters because the two rotations do not commute.
          openingPolys.Rotate(Vector3.zeroVector, Vector3.unitX, cursoringObject.RefNormalRotationXY);
          openingPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, cursoringObject.RefNormalRotationZ);
        }
        roofWindowCursor.TypeOfCursor = CursorStandard.CursorType.EDGES;
        ((Brivelin.CyCore.Cursors.Cursor) roofWindowCursor).Lines3DClear();
        // When the template returns no polygons, the cursor stays an empty EDGES cursor.
        if (openingPolys == null)
          return;
        ((Brivelin.CyCore.Cursors.Cursor) roofWindowCursor).Lines3DAddPolys(openingPolys);
      }
    }

    /// <summary>
    /// Update the cursor 3d object
    /// </summary>
    protected override void UpdateCursor3D()
    {
      // Refreshes the 3D cursor after the template object has changed.
      this.cursor.Cursor3D = this.cursoringObject.GetVisualizationObject();
    }

    /// <summary>
    /// Transfer the given point
    /// </summary>
    /// <param name="point">point in world coordinates</param>
    /// <returns>result</returns>
    protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
    {
      // The base result is discarded, and the checks below use the tool state as it is after the
      // call.
      base.TransferPoint(point);
      if (this.InsertionRoofCrease == null || !this.ValidPosition)
        return Brivelin.CyCore.Tools.Tool.Result.DEFAULT;
      // View managers are re-enabled in finally only if this call was the one that disabled them.
      bool disabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.TOOL_EXECUTION_ACTIVE);
      try
      {
        // The template is cloned, so it stays in use as the cursor for the next placement.
        BaseRoofWindow baseRoofWindow = this.cursoringObject.Clone() as BaseRoofWindow;
        if (baseRoofWindow == null)
          return Brivelin.CyCore.Tools.Tool.Result.FAILED;
        baseRoofWindow.SetInsertionParent((AECElement) null);
        baseRoofWindow.AutoValidateRoofCrease = true;
        // The parent roof is taken out of the view managers before the child is added and inserted
        // again afterwards, so it is shown with the new window. The transformation applies only
        // the Z rotation; the XY rotation is not applied.
        this.document.ViewManRemove((BaseObject) this.InsertionRoofCrease.ParentRoofElement);
        ((BaseObject) baseRoofWindow).Transformation.Reset();
        ((BaseObject) baseRoofWindow).Transformation.RotateZ(baseRoofWindow.RefNormalRotationZ);
        ((BaseObject) baseRoofWindow).Transformation.Move(this.currentPoint + this.ToggleOffset);
        this.InsertionRoofCrease.ParentRoofElement.AddChildElement((IAECElement) baseRoofWindow);
        this.document.Insert((BaseObject) baseRoofWindow, ((BaseObject) this.InsertionRoofCrease.ParentRoofElement).Foil, this.undoText);
        this.document.ViewManInsert((BaseObject) this.InsertionRoofCrease.ParentRoofElement);
      }
      catch (Exception ex)
      {
        // Exceptions are logged and swallowed, so the method still returns DEFAULT.
        Logging.Log((object) this, ex);
      }
      finally
      {
        if (disabled)
          this.document.EnableAllViewMans(true);
      }
      // FAILED is returned only when the clone is not a BaseRoofWindow.
      return Brivelin.CyCore.Tools.Tool.Result.DEFAULT;
    }
  }
}
