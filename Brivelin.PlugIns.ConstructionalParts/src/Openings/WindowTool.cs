/*
 * Places window openings into walls interactively. One of the Initialize overloads builds a
 * preview window, either from the default window properties (optionally sized from a scene file)
 * or from a given window and sill text. The preview becomes the cursoring object that WindowCursor
 * and the rest of the tool read. UpdateCursor draws the opening outline only when the inherited
 * insertion wall and position are valid. TransferPoint clones the preview, places it, inserts it
 * with an optional sill text inside one undo entry, and refreshes the affected elements in the
 * view managers.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Drag;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Dialogs;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyGUI.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class WindowTool : WallElementTool, IFileBasedTool, ISnapableTool
	{
		/// <summary>
		/// Set by Initialize(window, text). When present, TransferPoint copies its text properties,
		/// text and auto-text into each new sill text instead of reading defaults.
		/// </summary>
		private BSillText sillText;

		public WindowTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strWindow"), null, 0, 1)
		{
		}

		public void Initialize(string fileName)
		{
			BasePropertiesCollList baseProps = Brivelin.CyCore.Application.BaseProps;
			BasePropertiesCollList basePropertiesCollList = baseProps.FindBasePropertiesList(typeof(BaseWindow), 0);
			// An empty window property list gets one default entry, so the BaseWindow built below
			// always has properties.
			if (basePropertiesCollList.Count == 0)
			{
				basePropertiesCollList.Add(new BaseWindowProperties());
			}
			if (!string.IsNullOrEmpty(fileName))
			{
				BaseWindowProperties baseWindowProperties = basePropertiesCollList.GetTypedObject(typeof(BaseWindowProperties)) as BaseWindowProperties;
				if (baseWindowProperties != null)
				{
					baseWindowProperties.ObjectFile = fileName;
					ISceneNode iSceneNode = SceneManager.LoadSceneNode(fileName);
					if (iSceneNode != null)
					{
						Vector3 vector = iSceneNode.GetWorldExtends();
						// Only the x and z extents are used, as width and height, and only when
						// both are not near zero. For example, extents x 1.23456 and z 1.5 give
						// width 1.2346 and height 1.5.
						if (vector != null && !Util.NearZero(vector.x) && !Util.NearZero(vector.z))
						{
							baseWindowProperties.Width = Util.Round(vector.x, 4);
							baseWindowProperties.Height = Util.Round(vector.z, 4);
						}
					}
				}
			}
			BaseWindow value = new BaseWindow(base.document, null, null, Vector3.zeroVector, basePropertiesCollList, true);
			SetCursoringObject(value);
		}

		/// <summary>
		/// Runs UpdateToggleOffsets only after cursoringObject is assigned. The arrow object is
		/// added as a child of the 3D cursor so it is shown with the preview.
		/// </summary>
		private void SetCursoringObject(BaseWindow window)
		{
			cursoringObject = window;
			base.UpdateToggleOffsets();
			WindowCursor windowCursor = new WindowCursor(this);
			windowCursor.Cursor3D = window.GetVisualizationObject();
			if (arrowObject != null)
			{
				windowCursor.Cursor3D.AddChild(arrowObject);
			}
			cursor = windowCursor;
		}

		/// <summary>
		/// The getter falls back to the base width when no window is being cursored. The setter
		/// then does nothing.
		/// </summary>
		public override double ElementWidth
		{
			get
			{
				BaseWindow baseWindow = cursoringObject as BaseWindow;
				if (baseWindow != null)
				{
					return baseWindow.Width;
				}
				return base.ElementWidth;
			}
			set
			{
				BaseWindow baseWindow = cursoringObject as BaseWindow;
				if (baseWindow != null)
				{
					baseWindow.Width = value;
				}
			}
		}

		public override double GetInsertionLevel()
		{
			BaseWindow baseWindow = cursoringObject as BaseWindow;
			if (baseWindow != null)
			{
				// Gives the window's centre height: plane z plus sill level plus half the height.
				// For example, 0 + 0.9 + 0.5 × 1.2 = 1.5.
				return foil.WorkingPlane.PlanePoint.z + baseWindow.Level + 0.5 * baseWindow.Height;
			}
			return base.GetInsertionLevel();
		}

		protected override void UpdateCursor()
		{
			WindowCursor windowCursor = cursor as WindowCursor;
			if (windowCursor == null)
			{
				return;
			}
			// With no wall, the cursor is the default pointer. Over a wall at an invalid position
			// it shows Cursors.No. Either way the outline is cleared.
			if (base.InsertionWall == null || !base.ValidPosition)
			{
				windowCursor.Lines3DClear();
				windowCursor.TypeOfCursor = CursorStandard.CursorType.ConstructionalCursor;
				if (base.InsertionWall != null)
				{
					base.FormCursor = Cursors.No;
				}
				else
				{
					base.FormCursor = Cursors.Default;
				}
				return;
			}
			BaseWindow baseWindow = cursoringObject as BaseWindow;
			if (baseWindow == null)
			{
				return;
			}
			base.FormCursor = Cursors.Default;
			Poly3ExList openingPolys = baseWindow.GetOpeningPolys();
			if (arrowEdges != null && openingPolys != null)
			{
				// Arrow edges join the outline so the rotations below turn them with it.
				openingPolys.AddRange(arrowEdges.Copy());
			}
			if (openingPolys != null)
			{
				// Rotates about the origin, around X by RefNormalRotationXY and then around Z by
				// RefNormalRotationZ.
				openingPolys.Rotate(Vector3.zeroVector, Vector3.unitX, baseWindow.RefNormalRotationXY);
				openingPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, baseWindow.RefNormalRotationZ);
			}
			windowCursor.TypeOfCursor = CursorStandard.CursorType.ArchitecturalCursor;
			windowCursor.Lines3DClear();
			if (openingPolys != null)
			{
				windowCursor.Lines3DAddPolys(openingPolys);
			}
		}

		protected override void UpdateCursor3D()
		{
			// Dereferences cursoringObject directly, so an Initialize overload must have run
			// first.
			cursor.Cursor3D = cursoringObject.GetVisualizationObject();
			if (arrowObject != null)
			{
				cursor.Cursor3D.AddChild(arrowObject);
			}
		}

		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			// A click with no wall or at an invalid position returns Success without inserting
			// anything.
			if (base.InsertionWall == null || !base.ValidPosition)
			{
				return Tool.Result.Success;
			}
			// The clone is inserted, so the preview stays on the cursor for further placements.
			BaseWindow baseWindow = cursoringObject.Clone() as BaseWindow;
			if (baseWindow == null)
			{
				return Tool.Result.Error;
			}
			// View managers stay disabled during the edit. The finally block re-enables them only
			// if this call reported disabling them.
			bool toggleViewMans = base.document.DisableAllViewMans((ViewManEnableToggleFlags)3);
			try
			{
				base.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Undo, undoText);
				baseWindow.SetInsertionParent(null);
				// The wall leaves the view managers before the window is added as its child and is
				// re-inserted afterwards, so it is redrawn with the opening.
				base.document.ViewManRemove(base.InsertionWall, false);
				// Reset, rotate, then move, so the rotation happens about the origin before the
				// translation to the clicked point plus the toggle offset.
				baseWindow.Transformation.Reset();
				baseWindow.Transformation.RotateZ(baseWindow.RefNormalRotationZ);
				baseWindow.Transformation.Move(currentPoint + base.ToggleOffset);
				baseWindow.ValidateMeasureText(false);
				bool hasSillText = false;
				if (sillText != null)
				{
					hasSillText = true;
				}
				TextProperties textProperties;
				if (hasSillText)
				{
					textProperties = new Brivelin.CyCore.Text.TextProperties(sillText.TextProps);
				}
				else
				{
					textProperties = new TextProperties(typeof(BSillText), 0);
					textProperties.ReadDefaults(new CyDialogDefaultsEventArgs(textProperties, false));
				}
				WindowRepresentationProperties windowRepresentationProps = baseWindow.WindowRepresentationProps;
				BSillText bSillText = null;
				// A sill text is created only when the window's representation asks for one.
				if (windowRepresentationProps != null && windowRepresentationProps.ShowSillText)
				{
					bSillText = new BSillText(base.document, baseWindow, base.currentViewMap.View, textProperties);
					if (hasSillText)
					{
						bSillText.TextProps.Text = sillText.TextProps.Text;
						bSillText.ChildTextProps.AutoText = sillText.ChildTextProps.AutoText;
					}
				}
				base.document.Insert(baseWindow, foil, Document.UndoMode.CreateUndo);
				base.InsertionWall.AddChildElement(baseWindow, false);
				if (bSillText != null)
				{
					base.document.ViewManRemove(bSillText, false);
					bSillText.RebuildText();
					base.document.ViewManInsert(bSillText, false);
				}
				// The first two measure texts are removed and re-inserted so the view managers
				// pick them up.
				BOpeningMeasureText[] measureTexts = baseWindow.FindOpeningMeasureText();
				if (measureTexts != null)
				{
					base.document.ViewManRemove(measureTexts[0], false);
					base.document.ViewManInsert(measureTexts[0], false);
					base.document.ViewManRemove(measureTexts[1], false);
					base.document.ViewManInsert(measureTexts[1], false);
				}
				base.document.ViewManInsert(base.InsertionWall, false);
				// The window is re-inserted after its wall.
				base.document.ViewManRemove(baseWindow, false);
				base.document.ViewManInsert(baseWindow, false);
				base.document.DocUndoManager.CloseEntry();
			}
			finally
			{
				if (toggleViewMans)
				{
					base.document.EnableAllViewMans(true);
				}
			}
			return Tool.Result.Success;
		}

		public ISnapable SnapSource
		{
			get
			{
				return cursoringObject as ISnapable;
			}
		}

		public Vector3 RestrictedDir
		{
			get
			{
				// No restricted snap direction is offered.
				return null;
			}
		}

		public ToolSnapOptions SnapSnapOptions
		{
			get
			{
				return ToolSnapOptions.SnapClearAll;
			}
		}

		/// <summary>
		/// A null text keeps any earlier sillText. The window is bound to this tool's document
		/// before it becomes the preview.
		/// </summary>
		public void Initialize(BaseWindow window, BSillText text)
		{
			if (text != null)
			{
				sillText = text;
			}
			window.Document = base.document;
			SetCursoringObject(window);
		}
	}
}
