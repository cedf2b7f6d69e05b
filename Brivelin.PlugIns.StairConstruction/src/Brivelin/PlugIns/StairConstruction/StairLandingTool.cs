/*
 * Lets the user draw a polygon that becomes a stair landing. The base polygon tool collects the
 * points. Drawing ends either through Finish, when it is not aborted, or through a key the base
 * reports as Finished. Either path calls CreateLanding, which clones the shared stair properties,
 * stamps the polygon, side mode, a floor up or down type and zero steps onto the clone, and shows
 * the stair dialog. The point list is cleared after every attempt so the next landing starts
 * empty, while ToggleInputMode changes the side mode used by later landings.
 */
namespace Brivelin.PlugIns.StairConstruction
{
	[System.Serializable]
	public class StairLandingTool : Brivelin.CyCore.Tools.ToolPolygon
	{
		/// <summary>
		/// Template properties edited through the Properties list. CreateLanding sets its
		/// per-landing overrides on a Clone of this object, not on the object itself.
		/// </summary>
		private readonly Brivelin.CyAEC.Elements.Stair.BaseStairProperties stairProperties;

		/// <summary>
		/// Side the polygon is taken against. It starts at the enum's zero value and
		/// ToggleInputMode advances it.
		/// </summary>
		private Brivelin.CyAEC.Elements.eStairSide inputMode;
		public StairLandingTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode exclusiveMode, StairTool.CursorType cursorType) 
		: base(doc, foil, undoText, cursor, exclusiveMode, Brivelin.CyCore.Tools.ToolPolygon.PolyType.Polygon)
		{
			// Uses the application's registered BaseStair defaults when found, otherwise a fresh
			// set, so this field is never null.
			stairProperties = (Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyAEC.Elements.BaseStair), 0) as Brivelin.CyAEC.Elements.Stair.BaseStairProperties) ?? new Brivelin.CyAEC.Elements.Stair.BaseStairProperties(typeof(Brivelin.CyAEC.Elements.BaseStair), 0);
			stairProperties.Materials.InstantiateVisuMaterials(true);
			stairProperties.LevelChangeable = true;
			// Without a supplied cursor the tool builds a CursorStair. ModifyCursorOnReplace only
			// redraws the landing preview for that cursor type.
			if (cursor == null) {
				CreateCursor();
			}
		}

		/// <summary>
		/// Builds a new list on each access, but it always holds the same stairProperties instance,
		/// so edits carry over to later landings.
		/// </summary>
		public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties => new Brivelin.CyCore.Collections.BasePropertiesCollList {
			stairProperties
		};

		public override void ModifyCursorOnReplace(Brivelin.CyCore.IViewMapGeo viewMap)
		{
			base.ModifyCursorOnReplace(viewMap);
			if (!(cursor is CursorStair)) {
				return;
			}
			// Clears the old 3D preview before the landing cursor is rebuilt at the current point
			// and drawn again with a zero offset.
			cursor.Clear3D(viewMap);
			UpdateAllViews(Brivelin.CyCore.ViewUpdateReason.Geometry);
			((CursorStair)cursor).UpdateLandingCursor(currentPoint);
			UpdateAllViews(Brivelin.CyCore.ViewUpdateReason.Operation);
			cursor.Draw3D(viewMap, Brivelin.CyMath.Vector3.zeroVector);
		}

		public override Brivelin.CyCore.Tools.Tool.Result Finish(bool aborted)
		{
			Brivelin.CyCore.Tools.Tool.Result result = base.Finish(aborted);
			// A non-aborted finish creates a landing without the two-point check that OnKeyDown
			// makes, and it reports Finished whatever the base returned.
			if (!aborted) {
				CreateLanding();
				Poly.Points.Clear();
				return Brivelin.CyCore.Tools.Tool.Result.Finished;
			}
			Poly.Points.Clear();
			return result;
		}

		public override Brivelin.CyCore.Tools.Tool.Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap)
		{
			Brivelin.CyCore.Tools.Tool.Result result = base.OnKeyDown(sender, e, viewMap);
			if (result == Brivelin.CyCore.Tools.Tool.Result.Finished) {
				// A landing needs at least two points. With fewer, the finish key is reported as
				// Ignored and the points are kept.
				if (Poly.Points.Count >= 2) {
					CreateLanding();
					Poly.Points.Clear();
					return Brivelin.CyCore.Tools.Tool.Result.Finished;
				}
				return Brivelin.CyCore.Tools.Tool.Result.Ignored;
			}
			if (result == Brivelin.CyCore.Tools.Tool.Result.Reset) {
				Poly.Points.Clear();
			} return result;
		}

		public override void Menu_PropertiesClick(object sender, Brivelin.CyUtil.Windows.Forms.DialogEventArgs e) => base.Menu_PropertiesClick(sender, e);

		public override void SetStatusbarText()
		{
			// Before the first point the base text is shown; after it, the text gives the last
			// point and the segment to the cursor.
			if (Poly.PointCount == 0) {
				base.SetStatusbarText();
				return;
			}
			Brivelin.CyMath.Vector2 cursorPoint = new Brivelin.CyMath.Vector2(CurrentPoint.x, CurrentPoint.y);
			Brivelin.CyMath.Vector2 lastPoint = new Brivelin.CyMath.Vector2(Poly.Points[Poly.PointCount - 1].x, Poly.Points[Poly.PointCount - 1].y);
			// For example, a last point of (0,0) and a cursor at (3,4) give a length of 5, shown
			// rounded to two decimals.
			double length = lastPoint.Subtracted(cursorPoint).Length;
			double angle = cursorPoint.Subtracted(lastPoint).Angle;
			Brivelin.CyCore.Application.StatusbarText = string.Format("{0}  x: {1}, y: {2}, z: {3}; {4}: {5}; {6}: {7}", new object[] {
				Brivelin.CyCore.ResourceHelper.GetString("CursorStart"),
				Brivelin.CyMath.Util.Round(Poly.Points[Poly.PointCount - 1].x, 2),
				Brivelin.CyMath.Util.Round(Poly.Points[Poly.PointCount - 1].y, 2),
				Brivelin.CyMath.Util.Round(Poly.Points[Poly.PointCount - 1].z, 2),
				Brivelin.CyCore.ResourceHelper.GetString("CursorLength"),
				Brivelin.CyMath.Util.Round(length, 2),
				Brivelin.CyCore.ResourceHelper.GetString("CursorAngle"),
				Brivelin.CyMath.Util.Round(Brivelin.CyMath.Util.RadiansToDegrees(angle), 2)
			});
		}

		public override void ToggleInputMode()
		{
			UpdateAllViews(Brivelin.CyCore.ViewUpdateReason.Geometry);
			// Steps to the next enum value and wraps back to StairCenter once the value passes
			// StairRight.
			inputMode = (Brivelin.CyAEC.Elements.eStairSide)((int)inputMode + 1);
			if ((int)inputMode > (int)Brivelin.CyAEC.Elements.eStairSide.StairRight) {
				inputMode = Brivelin.CyAEC.Elements.eStairSide.StairCenter;
			}
		}

		private void CreateCursor() => cursor = new CursorStair(this);

		private void CreateLanding()
		{
			// Element drawing is paused while the stair is built. The finally block re-enables
			// views only if this call reported pausing them.
			bool isAPaused = document.DisableAllViewMans(Brivelin.CyCore.ViewManEnableToggleFlags.NoElementDrawing);
			try {
				Brivelin.CyAEC.Elements.Stair.BaseStairProperties baseStairProperties = (Brivelin.CyAEC.Elements.Stair.BaseStairProperties)stairProperties.Clone();
				baseStairProperties.InputPolygon = new Brivelin.CyMath.Geo3D.Poly3(Poly);
				baseStairProperties.InputMode = inputMode;
				Brivelin.CyAEC.Model.BStory storyFromFoil = Brivelin.CyAEC.AECManager.GetStoryFromFoil(document, foil);
				// FloorParts and FloorUpstairs templates give an upstairs landing; every other
				// template type gives FloorDownstairs.
				if (stairProperties.StairType == Brivelin.CyAEC.Elements.Stair.eStairType.FloorParts || stairProperties.StairType == Brivelin.CyAEC.Elements.Stair.eStairType.FloorUpstairs) {
					baseStairProperties.StairType = Brivelin.CyAEC.Elements.Stair.eStairType.FloorUpstairs;
				} else {
					baseStairProperties.StairType = Brivelin.CyAEC.Elements.Stair.eStairType.FloorDownstairs;
				}

				baseStairProperties.StairSteps = 0;
				Brivelin.CyAEC.Elements.BaseStair baseStair = new Brivelin.CyAEC.Elements.BaseStair(document, storyFromFoil, baseStairProperties);
				Brivelin.CyAEC.AECManager.GetEnvironment(document).CurrentBuilding.Stories.IndexOf(storyFromFoil);
				_ = baseStair.Transformation.Matrix.Origin;
				// Cancel disposes the new stair. OK creates a stair text from the text defaults,
				// inserts the stair under the tool's undo text, and then adds its aperture.
				if (System.Windows.Forms.DialogResult.OK == baseStair.ShowDialog(Brivelin.CyCore.Application.MDIParent)) {
					Brivelin.CyCore.Text.TextProperties textProperties = new Brivelin.CyCore.Text.TextProperties(typeof(Brivelin.CyAEC.Elements.Stair.BStairText), 0);
					textProperties.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(textProperties, false));
					_ = new Brivelin.CyAEC.Elements.Stair.BStairText(document, baseStair, currentViewMap.View, textProperties);
					document.Insert(baseStair, foil, undoText);
					baseStair.CreateAndInsertAperture();
				} else {
					baseStair.Dispose();
				}
			} catch (System.Exception ex) {
				// Exceptions are logged and not rethrown, and the finally block still restores the
				// views.
				Brivelin.CyUtil.Logging.Log(this, ex);
			} finally {
				if (isAPaused) {
					document.EnableAllViewMans(true);
				}
			}
		}

		public Brivelin.CyAEC.Elements.eStairSide Mode => inputMode;
	}
}
