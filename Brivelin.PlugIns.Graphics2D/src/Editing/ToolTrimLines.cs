/*
 * Trims or extends one 2D line or polyline against a second line chosen by snapping, over one or
 * two clicks. Before the first click, ModifyCursorOnReplace keeps the cursor's clip line on
 * whatever line is snapped under the pointer. The first click freezes that line as the anchor and
 * records which side of it the click lies on. UpdateData then works out, in view coordinates,
 * which pieces would be deleted or added, shows them on the CursorTrimLines cursor and sets
 * resultState. A pure extension is applied at once; clipping waits for a second click, and moving
 * the pointer across the anchor meanwhile switches the side to remove. Insert applies the change
 * to the document under undo entries, reusing the intersections and side state that UpdateData
 * left behind.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// Implements a tool to trim 2D-lines.
	/// </summary>
	public class ToolTrimLines : Tool
	{
	#region public static fields

		/// <summary>
		/// An array of types supported by this tool.
		/// </summary>
		public static Type[] SupportedObjectTypes = new[]
		{
			typeof(BaseLine),
			typeof(BasePoly)
		};

	#endregion

	#region private fields

		/// <summary>
		/// The number of clicks already processed.
		/// </summary>
		private int clickCount;

		/// <summary>
		/// The object being trimmed.
		/// </summary>
		private BaseObject objectTrimmed;

		/// <summary>
		/// The <b>ViewMan</b> associated to the view (image currently viewed).
		/// </summary>
		private ViewMan2D viewMan;

		/// <summary>
		/// An extended line used when clicking on an area to clip an object and side of the anchor point.
		/// </summary>
		private Line2 anchorLine;

		/// <summary>
		/// <b>True</b> if the clipped are is on the left side of the anchor line.
		/// </summary>
		private bool anchorLineState;

		/// <summary>
		/// A list to store the objects intersecting with the anchor line.
		/// </summary>
		private readonly List<IntersectionResult> intersections = new List<IntersectionResult>(2);

		/// <summary>
		/// Stores the things to be done.
		/// </summary>
		private TrimResultState resultState;

	#endregion

	#region constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="doc">The parent <see cref="Document"/> instance.</param>
		/// <param name="foil">The parent <see cref="BFoil"/> instance.</param>
		/// <param name="sourceObject">The line to be trimmed.</param>
		public ToolTrimLines(Document doc, BFoil foil, BaseObject sourceObject)
			: base(doc, foil, null, null, ExclusiveMode.AllowNonExclusiveUpdate)
		{
			// The tool stays bound to the view it started in, because all geometry is computed in
			// that view's coordinates.
			this.restrictToWorkingPlane = false;
			this.restrictToStartViewMap = true;

			this.viewMan = this.startViewMap.ViewMan as ViewMan2D;
			if (this.viewMan == null)
			{
				throw new BaseNotSupportedException("The trim lines tool only supports 2D-views.");
			}

			// Without a source object the cursor stays unset, and TransferPoint finishes on the
			// first click until OnDataReceived supplies an object.
			if (sourceObject != null)
			{
				this.objectTrimmed = sourceObject;

				// SetObject throws for unsupported types, so construction fails for such an
				// object.
				SetObject(this.objectTrimmed);
			}
		}

	#endregion

	#region public methods

		/// <summary>
		/// Resets the start view to the view active at activation when that view is 2D; otherwise
		/// the view chosen in the constructor is kept.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();

			// The start view is reset to the view active at activation when it is a 2D view, so
			// coordinate conversions follow the view the user works in.
			if (Application.ActiveViewMap.ViewMan is ViewMan2D activeViewMan)
			{
				this.startViewMap = Application.ActiveViewMap;
				this.currentViewMap = this.startViewMap;

				this.viewMan = activeViewMan;
			}

			this.UpdateAllViews(ViewUpdateReason.ToolActivation);
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override void OnDataReceived(Result result)
		{
			// An object delivered by another tool replaces the trimmed object and gets a fresh
			// cursor.
			if (this.resultingObject is BaseObject obj)
			{
				this.objectTrimmed = obj;
				this.SetObject(this.objectTrimmed);
				this.UpdateAllViews(ViewUpdateReason.ToolActivation);
			}

			base.OnDataReceived(result);
		}

		/// <summary>
		/// Inherited from <see cref="Tool" />.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		protected override Result TransferPoint(Vector3 point)
		{
			// Views are refreshed for rubber banding before any state changes in this method.
			this.UpdateAllViews(ViewUpdateReason.RubberBanding);

			this.currentPoint = point;

			// No trim cursor means no object has been set yet, so the tool ends.
			if (!(this.cursor is CursorTrimLines cursorTrimmer))
			{
				return Result.Finished;
			}

			// The first click does nothing unless a line is snapped under it, so the tool keeps
			// waiting.
			if (this.clickCount == 0)
			{
				if (cursorTrimmer.ClipLine != null)
				{
					// A copy is taken so the anchor no longer follows later snap changes; the
					// cursor is pointed at the copy so it keeps drawing the frozen anchor.
					this.anchorLine = new Line2(cursorTrimmer.ClipLine);
					cursorTrimmer.ClipLine = this.anchorLine;

					// The side of the click decides which part is removed: the part lying on the
					// same side as the click.
					this.anchorLineState = this.anchorLine.OnLeftSide(new Vector2(this.viewMan.WCtoViewManC(this.currentPoint)));

					this.UpdateData();

					// Clipping needs a second click to confirm the side; meanwhile
					// ModifyCursorOnReplace lets the pointer flip it.
					if (this.resultState == TrimResultState.Clipping || this.resultState == TrimResultState.ClipAndExtend)
					{
						this.clickCount++;
						return Result.Continue;
					}

					// An extension has no side to choose, so it is applied at once.
					if (this.resultState == TrimResultState.Extension)
					{
						this.Insert();
						return Result.Finished;
					}

					// A NoIntersection result falls through and returns Continue with clickCount
					// still 0, so the user can click again on another line.
					if (this.resultState == TrimResultState.NothingToDo)
					{
						return Result.Finished;
					}
				}
			}
			else if (this.clickCount == 1)
			{
				// The second click applies the clip using the side last computed by
				// ModifyCursorOnReplace.
				if (this.resultState == TrimResultState.Clipping || this.resultState == TrimResultState.ClipAndExtend)
				{
					this.Insert();
					return Result.Finished;
				}
			}

			return Result.Continue;
		}

		/// <summary>
		/// Inherited from <see cref="Tool" />.
		/// </summary>
		/// <param name="viewMap"></param>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			// Do nothing, if the call does not belong to the current view.
			if (viewMap != this.currentViewMap)
			{
				return;
			}

			// Do nothing for non-2D views.
			if (!(viewMap is ViewMap2D))
			{
				return;
			}

			// Only for specific cursors.
			if (!(this.cursor is CursorTrimLines cursorTrimmer))
			{
				return;
			}

			// The clip line follows the snap only before the anchor is fixed.
			if (this.clickCount == 0)
			{
				// Synch the extended line with the current snap data.
				if (this.snapInfo != null && this.snapInfo.Count > 0 && this.snapInfo[0].Type == SnapData.SnapType.Line)
				{
					// Only the first snap entry is used, and only when it is a line snap.
					cursorTrimmer.ClipLine = this.snapInfo[0].SnapLine;
				}
				else
				{
					cursorTrimmer.ClipLine = null;
				}
			}

			// After the anchor is set, each pointer move rechecks the side; UpdateData runs only
			// when the side actually flips, which spares a full recomputation on every move.
			if (this.anchorLine != null)
			{
				bool oldMode = this.anchorLineState;
				this.anchorLineState = this.anchorLine.OnLeftSide(
					new Vector2(this.viewMan.WCtoViewManC(this.currentPoint)));
				if (this.anchorLineState != oldMode)
				{
					this.UpdateData();
				}
			}
		}

		public override void SetStatusbarText()
		{
			// Step one prompts for the cutting line, step two for the side to remove.
			if (this.clickCount == 0)
			{
				Application.StatusbarText = ResourceHelper.GetString("strToolTrimStep1");
			}
			else if (this.clickCount >= 1)
			{
				Application.StatusbarText = ResourceHelper.GetString("strToolTrimStep2");
			}
			else
			{
				Application.StatusbarText = String.Empty;
			}
		}

	#endregion

	#region private methods

		private void SetObject(BaseObject obj)
		{
			// Types are compared exactly, so subclasses of BaseLine or BasePoly are rejected.
			Type typ = obj.GetType();

			bool supported = false;
			foreach (Type item in ToolTrimLines.SupportedObjectTypes)
			{
				if (typ == item)
				{
					supported = true;
					break;
				}
			}

			if (!supported)
			{
				throw new BaseNotSupportedException("Selected object is not supported by the trim tool.");
			}

			// A new cursor is created on every call, which drops any preview segments from an
			// earlier object.
			this.cursor = new CursorTrimLines(this);

			return;
		}

		/// <summary>
		/// Update the <see cref="objectTrimmed"/> and the <see cref="cursor"/> lines with respect to
		/// the current lines.
		/// </summary>
		private void UpdateData()
		{
			if (this.anchorLine == null)
			{
				return;
			}

			if (!(this.cursor is CursorTrimLines cursorTrimmer))
			{
				return;
			}

			// Delete lines in the cursor.
			cursorTrimmer.SegmentsToAdd.Clear();
			// Both preview lists and the recorded intersections are rebuilt from scratch, because
			// they depend on the current side state.
			cursorTrimmer.SegmentsToDel.Clear();
			this.intersections.Clear();

			if (this.objectTrimmed is BaseLine line2d)
			{
				Line2 lineTrimmed = new Line2(
					new Vector2(this.viewMan.WCtoViewManC(line2d.StartPoint)),
					new Vector2(this.viewMan.WCtoViewManC(line2d.EndPoint)));

				// LambdaA is the intersection's position along the trimmed line: 0 at p1, 1 at p2.
				IntersectionResult result = lineTrimmed.Intersection(this.anchorLine);
				this.intersections.Add(result);
				if (!result.IsIntersecting)
				{
					this.resultState = TrimResultState.NoIntersection;
				}
				else
				{
					// An intersection exactly at an end point means the line already ends on the
					// anchor.
					if ((result.LambdaA.NearEqual(0) && lineTrimmed.p1.NearEqual(result.Intersection2)) ||
						(result.LambdaA.NearEqual(1) && lineTrimmed.p2.NearEqual(result.Intersection2)))
					{
						this.resultState = TrimResultState.NothingToDo;
						return;
					}

					// Example: for the line (0,0)-(10,0) and an anchor at x=14, LambdaA is 1.4,
					// which gives an extension; with the anchor at x=4 it is 0.4, which gives a
					// clip.
					if (result.LambdaA < 0 || result.LambdaA > 1)
					{
						this.resultState = TrimResultState.Extension;
					}
					else
					{
						this.resultState = TrimResultState.Clipping;
					}
				}

				if (this.resultState == TrimResultState.Clipping)
				{
					bool lineState = this.anchorLine.OnLeftSide(lineTrimmed.p1);
					Line2 seg;
					// If p1 lies on the clicked side, the piece from p1 to the intersection is
					// removed, e.g. (0,0)-(4,0); otherwise the piece from the intersection to p2
					// is removed.
					if ((lineState && this.anchorLineState) || (!lineState && !this.anchorLineState))
					{
						seg = new Line2(lineTrimmed.p1, result.Intersection2);
						cursorTrimmer.SegmentsToDel.Add(seg);
					}
					else
					{
						seg = new Line2(result.Intersection2, lineTrimmed.p2);
						cursorTrimmer.SegmentsToDel.Add(seg);
					}
				}
				else if (this.resultState == TrimResultState.Extension)
				{
					Line2 seg;
					// A negative LambdaA means the anchor lies before p1, so the preview grows
					// from p1; otherwise it grows from p2.
					if (result.LambdaA < 0)
					{
						seg = new Line2(result.Intersection2, lineTrimmed.p1);
						cursorTrimmer.SegmentsToAdd.Add(seg);
					}
					else
					{
						seg = new Line2(lineTrimmed.p2, result.Intersection2);
						cursorTrimmer.SegmentsToAdd.Add(seg);
					}
				}
			}

			if (this.objectTrimmed is BasePoly poly2d)
			{
				Poly2 polyTrimmed = new Poly2(this.viewMan.WCtoViewManC(poly2d.Polygon), Util.AxisType.Z);

				// Does at least one polygon point lie outside the anchor area?
				bool outside = true;
				// Checks whether every vertex lies on the same side of the anchor as the first
				// vertex.
				bool isLeft = this.anchorLine.OnLeftSide(polyTrimmed.Points[0]);
				for (int i = 1; i < polyTrimmed.Points.Count; i++)
				{
					if (this.anchorLine.OnLeftSide(polyTrimmed.Points[i]) != isLeft)
					{
						outside = false;
						break;
					}
				}

				if (outside)
				{
					// When the whole polyline lies on one side, the side state is forced to the
					// opposite side, so only the open ends can be extended and nothing is deleted.
					this.anchorLineState = isLeft == false;
				}

				Line2List polyLines = polyTrimmed.GetEdges();
				for (int i = 0; i < polyLines.Count; i++)
				{
					Line2 lineIntersecting = polyLines[i];
					IntersectionResult result = lineIntersecting.Intersection(this.anchorLine);
					if (result.IsIntersecting && result.Intersection2 != null)
					{
						// An open chain's first edge crossing the anchor before its start can be
						// extended backwards, but only if its start lies off the clicked side;
						// otherwise the whole edge is marked for deletion.
						if (polyTrimmed.Closed == false && i == 0 && result.LambdaA < 0)
						{
							Line2 seg = new Line2(result.Intersection2, lineIntersecting.p1);
							bool lineState = this.anchorLine.OnLeftSide(lineIntersecting.p1);
							if ((lineState && !this.anchorLineState) || (!lineState && this.anchorLineState))
							{
								cursorTrimmer.SegmentsToAdd.Add(seg);
								this.intersections.Add(result);
							}
							else
							{
								cursorTrimmer.SegmentsToDel.Add(lineIntersecting);
							}
						}
						else if (polyTrimmed.Closed == false && i == polyLines.Count - 1 && result.LambdaA > 1)
						{
							Line2 seg = new Line2(lineIntersecting.p2, result.Intersection2);
							bool lineState = this.anchorLine.OnLeftSide(lineIntersecting.p2);
							if ((lineState && !this.anchorLineState) || (!lineState && this.anchorLineState))
							{
								cursorTrimmer.SegmentsToAdd.Add(seg);
								this.intersections.Add(result);
							}
							else
							{
								cursorTrimmer.SegmentsToDel.Add(lineIntersecting);
							}
						}
						else if (result.LambdaA > 0 && result.LambdaA < 1)
						{
							Line2 seg1 = new Line2(lineIntersecting.p1, result.Intersection2);
							Line2 seg2 = new Line2(result.Intersection2, lineIntersecting.p2);
							bool lineState = this.anchorLine.OnLeftSide(seg1.p1);
							if ((lineState && this.anchorLineState) || (!lineState && !this.anchorLineState))
							{
								cursorTrimmer.SegmentsToDel.Add(seg1);
							}
							else
							{
								cursorTrimmer.SegmentsToDel.Add(seg2);
							}

							this.intersections.Add(result);
						}
						else
						{
							// Any other intersecting edge, such as one whose line meets the anchor
							// beyond an interior vertex, is removed whole if its p1 lies on the
							// clicked side.
							bool lineState = this.anchorLine.OnLeftSide(lineIntersecting.p1);
							if ((lineState && this.anchorLineState) || (!lineState && !this.anchorLineState))
							{
								cursorTrimmer.SegmentsToDel.Add(lineIntersecting);
							}
						}
					}
				}

				// Only intersections that produce a change are recorded, so an empty list or empty
				// previews means the anchor does not affect the polyline.
				if (this.intersections.Count == 0 ||
					(cursorTrimmer.SegmentsToAdd.Count == 0 && cursorTrimmer.SegmentsToDel.Count == 0))
				{
					this.resultState = TrimResultState.NoIntersection;
					return;
				}

				// Intersections close to the ends of an edge mean the polyline already meets the
				// anchor there, so no change is made.
				if ((this.intersections.Count == 2 && this.intersections[0].LambdaA.NearZero() && this.intersections[1].LambdaA.NearEqual(1)) ||
					(this.intersections.Count == 1 && (this.intersections[0].LambdaA.NearZero() || this.intersections[0].LambdaA.NearEqual(1))))
				{
					this.resultState = TrimResultState.NothingToDo;
				}
				else if (cursorTrimmer.SegmentsToAdd.Count > 0 && cursorTrimmer.SegmentsToDel.Count == 0)
				{
					this.resultState = TrimResultState.Extension;
				}
				else if (cursorTrimmer.SegmentsToAdd.Count == 0 && cursorTrimmer.SegmentsToDel.Count > 0)
				{
					this.resultState = TrimResultState.Clipping;
				}
				else
				{
					this.resultState = TrimResultState.ClipAndExtend;
				}
			}
		}

		private void Insert()
		{
			// Nothing was found by UpdateData, so the document stays unchanged.
			if (this.intersections.Count == 0)
			{
				return;
			}

			// Temporarily disable all viewmen which are not to be changed.
			// This increases the performance big times the insertion into the document.
			bool changedViewFlags = this.document.DisableAllViewMans(
				ViewManEnableToggleFlags.DisableViewManNotes | ViewManEnableToggleFlags.DisableViewManCaptions);
			try
			{
				if (this.objectTrimmed is BaseLine line2d)
				{
					Line2 lineTrimmed = new Line2(
						new Vector2(this.viewMan.WCtoViewManC(line2d.StartPoint)),
						new Vector2(this.viewMan.WCtoViewManC(line2d.EndPoint)));

					this.document.DocUndoManager.OpenEntry(
						UndoManager.UndoType.ObjectMutated,
						ResourceHelper.GetString("strToolTrimLinesUndo"));
					// The line is recorded for undo and taken out of the views before its points
					// change, then put back in.
					this.document.DocUndoManager.AddElement(line2d);
					this.document.ViewManRemove(line2d, false);

					// The first recorded intersection is the only one for a line, because
					// UpdateData records exactly one.
					IntersectionResult result = this.intersections[0];
					Vector3 newLinePoint = this.viewMan.ViewManCtoWC(result.Intersection2);
					// The end point moved here matches the piece shown for deletion in UpdateData,
					// so the remaining part stays.
					if (this.resultState == TrimResultState.Clipping)
					{
						bool lineState = this.anchorLine.OnLeftSide(lineTrimmed.p1);
						if ((lineState && this.anchorLineState) || (!lineState && !this.anchorLineState))
						{
							line2d.StartPoint.CopyValuesFrom(newLinePoint);
						}
						else
						{
							line2d.EndPoint.CopyValuesFrom(newLinePoint);
						}
					}
					else if (this.resultState == TrimResultState.Extension)
					{
						if (result.LambdaA < 0)
						{
							line2d.StartPoint.CopyValuesFrom(newLinePoint);
						}
						else
						{
							line2d.EndPoint.CopyValuesFrom(newLinePoint);
						}
					}

					this.document.ViewManInsert(line2d, false);
					this.document.DocUndoManager.CloseEntry();
				}

				if (this.objectTrimmed is BasePoly poly2d)
				{
					Poly2 polyTrimmed = new Poly2(this.viewMan.WCtoViewManC(poly2d.Polygon), Util.AxisType.Z);
					Line2List lines = new Line2List();
					Line2List polyLines = polyTrimmed.GetEdges();
					// The edge list is rebuilt with the same case split as in UpdateData, but here
					// the kept pieces are collected instead of the deleted ones.
					for (int i = 0; i < polyLines.Count; i++)
					{
						Line2 lineIntersecting = polyLines[i];
						IntersectionResult result = lineIntersecting.Intersection(this.anchorLine);
						if (!result.IsIntersecting || result.Intersection2 == null)
						{
							lines.Add(lineIntersecting);
						}
						else if (polyTrimmed.Closed == false && i == 0 && result.LambdaA < 0)
						{
							// The first edge is lengthened to start at the intersection, ending at
							// its original p2.
							Line2 seg = new Line2(result.Intersection2, lineIntersecting.p2);
							bool lineState = this.anchorLine.OnLeftSide(lineIntersecting.p1);
							if ((lineState && !this.anchorLineState) || (!lineState && this.anchorLineState))
							{
								lines.Add(seg);
							}
						}
						else if (polyTrimmed.Closed == false && i == polyLines.Count - 1 && result.LambdaA > 1)
						{
							// The last edge is lengthened to end at the intersection, starting at
							// its original p1.
							Line2 seg = new Line2(lineIntersecting.p1, result.Intersection2);
							bool lineState = this.anchorLine.OnLeftSide(lineIntersecting.p2);
							if ((lineState && !this.anchorLineState) || (!lineState && this.anchorLineState))
							{
								lines.Add(seg);
							}
						}
						else if (result.LambdaA > 0 && result.LambdaA < 1)
						{
							Line2 seg1 = new Line2(lineIntersecting.p1, result.Intersection2);
							Line2 seg2 = new Line2(result.Intersection2, lineIntersecting.p2);
							bool lineState = this.anchorLine.OnLeftSide(seg1.p1);
							// This is the complement of the preview: if p1 lies on the clicked
							// side, seg2 is kept.
							if ((lineState && this.anchorLineState) || (!lineState && !this.anchorLineState))
							{
								lines.Add(seg2);
							}
							else
							{
								lines.Add(seg1);
							}
						}
						else
						{
							bool lineState = this.anchorLine.OnLeftSide(lineIntersecting.p1);
							if ((lineState && !this.anchorLineState) || (!lineState && this.anchorLineState))
							{
								lines.Add(lineIntersecting);
							}
						}
					}

					// The kept edges are joined into polygons with the original closed flag and
					// winding; a cut can split the shape into several pieces.
					Poly2List polyResult = lines.CreatePolygons(polyTrimmed.Closed, polyTrimmed.Winding);
					string undoCaption = ResourceHelper.GetString("strToolTrimLinesUndo");
					string strStep = ResourceHelper.GetString("strToolStep");
					// When there is more than one piece, the change is recorded as two undo steps,
					// and the captions number them.
					string undoComplete = polyResult.Count > 1 ? String.Format("{0} ({1} 1//2)", undoCaption, strStep) : undoCaption;
					this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.ObjectMutated, undoComplete);
					this.document.DocUndoManager.AddElement(poly2d);
					this.document.ViewManRemove(poly2d, false);
					// The first piece replaces the original geometry in place, so the object keeps
					// its identity and properties.
					poly2d.Polygon.CopyValuesFrom(this.viewMan.ViewManCtoWC(polyResult[0]));
					this.document.ViewManInsert(poly2d, false);
					this.document.DocUndoManager.CloseEntry();

					if (polyResult.Count > 1)
					{
						this.document.DocUndoManager.OpenEntry(
							UndoManager.UndoType.New,
							String.Format("{0} ({1} 2//2)",
								undoCaption,
								strStep));

						for (int i = 1; i < polyResult.Count; i++)
						{
							// Each further piece is a clone of the trimmed polygon, so it keeps
							// its properties and is inserted into the tool's foil.
							BasePoly newPoly = (BasePoly)poly2d.Clone();
							newPoly.Polygon.CopyValuesFrom(this.viewMan.ViewManCtoWC(polyResult[i]));
							this.document.Insert(newPoly, this.foil, Document.UndoMode.UndoEntryClosed);
						}

						this.document.DocUndoManager.CloseEntry();
					}
				}
			}
			finally
			{
				// Enable all viewmen which have been temporarily disabled
				// before editing.
				if (changedViewFlags == true)
				{
					// Views are re-enabled only when the disable call reported a change, even if
					// an exception occurred.
					this.document.EnableAllViewMans(true);
				}
			}
		}

	#endregion
	}
}
