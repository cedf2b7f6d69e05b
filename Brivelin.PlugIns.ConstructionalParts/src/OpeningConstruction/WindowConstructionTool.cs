/*
 * Places a parametric window construction into a wall. Initialize finds or creates the project's
 * window properties list, optionally loads a construction file into it, and builds a
 * BaseWindowConstruction as the cursoring object. SetFromElement instead starts from a given
 * element and remembers its sill text. While the cursor moves, UpdateCursor draws the window's
 * opening outlines and arrow edges rotated to the wall, or shows a cross when there is no valid
 * wall position. TransferPoint inserts a clone of the cursoring object into the wall within one
 * undo entry, with view managers suspended, and adds a sill text when the representation asks for
 * one.
 */
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
  /// <summary>
  /// A Tool based on <see cref="CyAEC.Elements.Wall.WallElementTool"/> that parametrically defines and inserts a window in a wall.
  /// </summary>
  public class WindowConstructionTool : WallElementTool, IFileBasedTool, ISnapableTool
  {
    /// <summary>
    /// When set, new sill texts copy its text properties, text and auto-text setting instead of
    /// using default text properties; it is never cleared here, so it applies to every later
    /// insertion by this tool.
    /// </summary>
    BSillText foundSillText;

    /// <summary>
    /// Creates a new tool.
    /// </summary>
    /// <param name="doc">The document for which this tool is defined.</param>
    /// <param name="foil">The drawing plane on which this tool is used.</param>
    public WindowConstructionTool(Document doc, BFoil foil)
      : base(doc, foil, ResourceHelper.GetString("strWindowConstruction"), null, ExclusiveMode.None, 1)
    {
      adjustAtObjectFlags = SnapOnObjectFlags.Element;
    }

    /// <inheritdoc />
    public void Initialize(string fileName)
    {
      // An empty list gets a default WindowConstructionProperties, so on first use the lookup
      // below finds one to load the file into.
      BasePropertiesCollList projectPropsList = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseWindowConstruction), 0);
      if (projectPropsList.Count == 0)
        projectPropsList.Add(new WindowConstructionProperties());
      if (!string.IsNullOrEmpty(fileName))
      {
        WindowConstructionProperties control = projectPropsList.GetTypedObject(typeof(WindowConstructionProperties)) as WindowConstructionProperties;
        if (control != null)
        {
          control.ConstructionFile = fileName;
          // The file is loaded into the properties before the window is created from this list, so
          // the new window starts with the loaded construction.
          control.LoadConstructionFile(true);
        }
      }
      BaseWindowConstruction window = new BaseWindowConstruction(document, null, (Transform3D)null, Vector3.zeroVector, projectPropsList, true);
      InitFromElement(window);
    }

    /// <summary>
    /// Makes the element the cursoring object and builds a fresh cursor whose 3D shape is the
    /// element's visualization, with the arrow object attached when one exists.
    /// </summary>
    void InitFromElement(BaseWindowConstruction element)
    {
      cursoringObject = element;
      UpdateToggleOffsets();
      WindowConstructionCursor windowCursor = new WindowConstructionCursor(this);
      windowCursor.Cursor3D = element.GetVisualizationObject();
      if (arrowObject != null)
        windowCursor.Cursor3D.AddChild(arrowObject);
      cursor = windowCursor;
    }

    internal void SetFromElement(BaseWindowConstruction element, BSillText sillText)
    {
      if (sillText != null)
        foundSillText = sillText;
      // The element is rebound to this tool's document before it becomes the cursor.
      element.Document = document;
      InitFromElement(element);
    }

    #region overrides of WallElementTool

    /// <inheritdoc />
    public override double ElementWidth
    {
      // When the cursoring object is not a window, the getter falls back to the base value and the
      // setter does nothing.
      get
      {
        BaseWindowConstruction window = cursoringObject as BaseWindowConstruction;
        if (window != null)
          return window.Width;
        return base.ElementWidth;
      }
      set
      {
        BaseWindowConstruction window = cursoringObject as BaseWindowConstruction;
        if (window != null)
          window.Width = value;
      }
    }

    /// <inheritdoc />
    public override double GetInsertionLevel()
    {
      BaseWindowConstruction window = cursoringObject as BaseWindowConstruction;
      if (window != null)
        return (foil.WorkingPlane.PlanePoint.z + window.Level + 0.5 * window.Height);
      return base.GetInsertionLevel();
    }

    #endregion overrides of WallElementTool

    #region member functions

    /// <summary>
    /// Overridden to handle specific types of <see cref="BaseOpening"/> sub-classes.
    /// </summary>
    protected override void UpdateCursor()
    {
      WindowConstructionCursor windowCursor = cursor as WindowConstructionCursor;
      if (windowCursor == null)
        return;
      // With no valid position the outline is cleared and a cross shown; the mouse cursor is No
      // when over a wall at an invalid spot and Default when no wall is found.
      if ((InsertionWall == null) || !ValidPosition)
      {
        windowCursor.Lines3DClear();
        windowCursor.TypeOfCursor = CursorStandard.CursorType.Cross;
        if (InsertionWall != null)
          FormCursor = System.Windows.Forms.Cursors.No;
        else
          FormCursor = System.Windows.Forms.Cursors.Default;
        return;
      }
      BaseWindowConstruction window = cursoringObject as BaseWindowConstruction;
      if (window == null)
        return;
      FormCursor = System.Windows.Forms.Cursors.Default;
      Poly3ExList edges = window.GetOpeningPolys();
      if ((edges != null) && (arrowEdges != null))
        edges.AddRange(arrowEdges.Copy());
      if (edges != null)
      {
        // Rotates about X first and then about Z, both around the origin; the rotations do not
        // commute, so this order must match the window's reference rotations.
        edges.Rotate(Vector3.zeroVector, Vector3.unitX, window.RefNormalRotationXY);
        edges.Rotate(Vector3.zeroVector, Vector3.unitZ, window.RefNormalRotationZ);
      }
      windowCursor.TypeOfCursor = CursorStandard.CursorType.TwoDim;
      windowCursor.Lines3DClear();
      if (edges != null)
        windowCursor.Lines3DAddPolys(edges);
    }

    /// <summary>
    /// Overridden to handle cursor objects with attached arrow object.
    /// </summary>
    protected override void UpdateCursor3D()
    {
      // The visualization object is replaced on every update, so the arrow has to be attached
      // again each time.
      cursor.Cursor3D = cursoringObject.GetVisualizationObject();
      if (arrowObject != null)
        cursor.Cursor3D.AddChild(arrowObject);
    }

    /// <summary>
    /// Overridden to handle specific types of <see cref="BaseOpening"/> sub-classes.
    /// </summary>
    /// <param name="point">The position where the opening is inserted.</param>
    /// <returns>See base method.</returns>
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      // The base result is ignored; the checks below use InsertionWall and ValidPosition after the
      // base call, and an invalid position returns NoError without inserting anything.
      base.TransferPoint(point);
      if ((InsertionWall == null) || !ValidPosition)
        return Tool.Result.NoError;
      // A clone is inserted so the cursoring object stays available for further placements.
      BaseWindowConstruction window = cursoringObject.Clone() as BaseWindowConstruction;
      if (window == null)
        return Tool.Result.WrongTool;
      // View managers are re-enabled in the finally block only when the returned flag is true.
      bool savedNotifyFlag = document.DisableAllViewMans(ViewManEnableToggleFlags.UpdateOnly);
      try
      {
        document.DocUndoManager.OpenEntry(UndoManager.UndoType.NonInteractive, undoText);
        window.SetInsertionParent(null);
        document.ViewManRemove(InsertionWall, false);
        // The transform is rebuilt from scratch: rotate about Z by the wall rotation first, then
        // move, so the rotation happens around the origin and not around the insertion point.
        window.Transformation.Reset();
        window.Transformation.RotateZ(window.RefNormalRotationZ);
        window.Transformation.Move(currentPoint + ToggleOffset);
        window.ValidateMeasureText(false);

        // A remembered sill text supplies its text properties; otherwise default properties for
        // BSillText are read.
        bool needToRebuildSillText = (foundSillText != null);
        TextProperties txtProps;
        if (needToRebuildSillText)
          txtProps = new TextProperties(foundSillText.TextProps);
        else
        {
          txtProps = new TextProperties(typeof(BSillText), 0);
          txtProps.ReadDefaults(new CyDialogDefaultsEventArgs(txtProps, false));
        }

        BSillText sillText = null;
        if ((window.WindowRepresentationProps != null) && window.WindowRepresentationProps.ShowSillText)
        {
          sillText = new BSillText(document, window, currentViewMap.View, txtProps);
          if (needToRebuildSillText)
          {
            sillText.TextProps.Text = foundSillText.TextProps.Text;
            sillText.ChildTextProps.AutoText = foundSillText.ChildTextProps.AutoText;
          }
        }
        // The wall was removed from the view managers before changes. The window is inserted and
        // attached to the wall, texts are refreshed, and the wall is reinserted. The window is
        // then removed and reinserted so views show the wall with its new opening.
        document.Insert(window, foil, Document.UndoMode.Add);
        InsertionWall.AddChildElement(window, false);
        if (sillText != null)
        {
          document.ViewManRemove(sillText, false);
          sillText.RebuildText();
          document.ViewManInsert(sillText, false);
        }
        // The first two measure texts are removed and reinserted so their views reflect the new
        // position.
        BOpeningMeasureText[] measureTexts = window.FindOpeningMeasureText();
        if (measureTexts != null)
        {
          document.ViewManRemove(measureTexts[0], false);
          document.ViewManInsert(measureTexts[0], false);
          document.ViewManRemove(measureTexts[1], false);
          document.ViewManInsert(measureTexts[1], false);
        }
        document.ViewManInsert(InsertionWall, false);
        document.ViewManRemove(window, false);
        document.ViewManInsert(window, false);
        document.DocUndoManager.CloseEntry();
      }
      finally
      {
        if (savedNotifyFlag)
          document.EnableAllViewMans(true);
      }
      return Tool.Result.NoError;
    }

    #endregion member functions

    #region ISnapableTool Members

    /// <inheritdoc />
    public ISnapable SnapSource
    {
      // Null when the cursoring object does not implement ISnapable.
      get
      {
        return cursoringObject as ISnapable;
      }
    }

    /// <inheritdoc />
    public Vector3 RestrictedDir
    {
      get
      {
        return null;
      }
    }

    /// <inheritdoc />
    public ToolSnapOptions SnapSnapOptions
    {
      get
      {
        return ToolSnapOptions.None;
      }
    }

    #endregion ISnapableTool Members
  }
}
