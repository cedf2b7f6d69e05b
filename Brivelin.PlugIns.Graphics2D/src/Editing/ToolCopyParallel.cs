using System;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// Implements a tool to copy a 2D-line or a 2D-chain/polygon in parallel.
	/// If one or more lines are selected, the tool is initialized with these lines.
	/// </summary>
	public class ToolCopyParallel : Tool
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
		/// The object being parallel copied.
		/// </summary>
		private BaseObject objectCopied;

		/// <summary>
		/// The <b>ViewMan</b> associated to the view (image currently viewed).
		/// </summary>
		private ViewMan2D viewMan;

		/// <summary>
		/// The options for copy.
		/// </summary>
		private readonly ToolCopyParallelOptions toolCopyParallelOptions = new ToolCopyParallelOptions();

	#endregion

	#region constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="doc">The parent <see cref="Document"/> instance.</param>
		/// <param name="foil">The parent <see cref="BFoil"/> instance.</param>
		/// <param name="sourceObject">The object to be copied.</param>
		public ToolCopyParallel(Document doc, BFoil foil, BaseObject sourceObject)
			: base(doc, foil, null, null, ExclusiveMode.AllowExclusiveUpdateIfNotAlreadyCopied)
		{
			// Obtain options from user settings.
			this.GetUserSettings();

			// Copies are built in the coordinates of the start view, so the tool is bound to it.
			this.restrictToWorkingPlane = false;
			this.restrictToStartViewMap = true;

			this.viewMan = this.startViewMap.ViewMan as ViewMan2D;
			if (this.viewMan == null)
			{
				throw new BaseNotSupportedException("The parallel copy tool only supports 2D-views.");
			}

			// A source object that does not allow copying is dropped, leaving the tool without
			// cursor until an object is picked.
			if (sourceObject != null)
			{
				// Only a 2D-line or a 2D-polygon is supported.
				this.objectCopied = sourceObject;
				if (this.objectCopied.IsMutableBy(Modifications.Copy) == false)
				{
					this.objectCopied = null;
					return;
				}

				this.SetObject(this.objectCopied);
			}
		}

	#endregion

	#region public methods

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();

			this.currentViewMap = this.startViewMap;

			this.viewMan = this.startViewMap.ViewMan as ViewMan2D;

			this.UpdateAllViews(ViewUpdateReason.ToolActivation);
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override void OnDataReceived(Result result)
		{
			if (this.resultingObject is BaseObject obj)
			{
				this.objectCopied = obj;
				this.SetObject(this.objectCopied);
				this.UpdateAllViews(ViewUpdateReason.ToolActivation);
			}

			base.OnDataReceived(result);
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override Result Finish(bool aborted)
		{
			// Copies are inserted only when the tool ends normally, never on abort.
			Result result = base.Finish(aborted);

			if (aborted == false && result == Result.Finished)
			{
				// With no object or zero copies the tool ends without touching the document.
				if (this.objectCopied == null ||
					this.toolCopyParallelOptions.NumberOfCopies == 0)
				{
					return Result.Finished;
				}

				this.Insert();

				// Go back to zooming tool (the standard tool mode).
				this.document.ToolStack.Pop(Result.Finished);

				return Result.Finished;
			}

			return result;
		}

		/// <summary>
		/// Inherited from <see cref="Tool" />.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		protected override Result TransferPoint(Vector3 point)
		{
			this.currentPoint = point;
			// Clicks only continue the tool; the copies are made in Finish.
			return this.MouseDownResult();
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override void SetStatusbarText()
		{
			Application.StatusbarText = ResourceHelper.GetString("strToolCopyParallel");
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override Result OnMouseEnter(object sender, EventArgs e, IViewMapGeo viewMap)
		{
			return Result.Continue;
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override Result OnMouseLeave(object sender, EventArgs e, IViewMapGeo viewMap)
		{
			return Result.Continue;
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			this.UpdateCurrentFields(viewMap, e.X, e.Y);
			this.UpdateSnapInfo();

			if (this.ToolConstraintStack != null)
			{
				this.ToolConstraintStack.ConstrainPoint(this, ref this.currentPoint);
			}

			Application.SetCurrentCoordinates(this.currentPoint);

			this.SetStatusbarText();
			return Result.Continue;
		}

		/// <summary>
		/// Inherited from <see cref="Tool"/>.
		/// </summary>
		public override Result MouseDownResult()
		{
			return Result.Continue;
		}

		/// <summary>
		/// Notifiyng the changes of the copy options. Used to update the cursor as
		/// common delegates are not supported at this point.
		/// </summary>
		public void UpdateCursor()
		{
			// The old preview is erased before the cursor is recomputed, then the new one is
			// drawn.
			this.UpdateAllViews(ViewUpdateReason.RubberBanding);
			if (this.cursor is CursorCopyParallel cursor)
			{
				cursor.Update(this.viewMan, this.toolCopyParallelOptions);
			}

			this.UpdateAllViews(ViewUpdateReason.ToolActivation);
		}

	#endregion

	#region private methods

		/// <summary>
		/// Gets the user settings for copy.
		/// </summary>
		private void GetUserSettings()
		{
			// Without a stored category the defaults of ToolCopyParallelOptions stay in place.
			string categoryName = GlobalConfig.GetCategoryName(CyConfigCategoryType.Plugin, this);
			CyConfigCategory category = GlobalConfig.Categories[categoryName];
			if (category != null)
			{
				this.toolCopyParallelOptions.NumberOfCopies = category.GetValue("NumberOfCopies", 1);
				this.toolCopyParallelOptions.Distance = category.GetValue("Distance", 0.2);
				this.toolCopyParallelOptions.IncreaseDistance = category.GetValue("IncreaseDistance", 0.0);
			}
		}

		private void SetObject(BaseObject obj)
		{
			// Only the exact listed types are accepted; derived types throw.
			Type typ = obj.GetType();

			bool supported = false;
			foreach (Type item in ToolCopyParallel.SupportedObjectTypes)
			{
				if (typ == item)
				{
					supported = true;
					break;
				}
			}

			if (supported == false)
			{
				throw new BaseNotSupportedException("Selected object is not supported by the parallel copy tool.");
			}

			// Set the cursor.
			CursorCopyParallel newCursor = new CursorCopyParallel(this, this.objectCopied);
			// The preview is computed before the cursor is set, so it shows at once.
			newCursor.Update(this.viewMan, this.toolCopyParallelOptions);
			this.cursor = newCursor;

			// Set the options control.
			this.optionsControl = new ToolCopyParallelOptionsControl(this, this.toolCopyParallelOptions);

			return;
		}

		private void Insert()
		{
			if (this.objectCopied == null ||
				this.toolCopyParallelOptions.NumberOfCopies == 0)
			{
				return;
			}

			// Temporarily disable all viewmen which are not to be changed.
			// This increases the performance big times the insertion into the document.
			bool changedViewFlags = this.document.DisableAllViewMans(
				ViewManEnableToggleFlags.DisableViewManNotes | ViewManEnableToggleFlags.DisableViewManCaptions);
			try
			{
				// All copies go into one undo entry, so a single undo removes them together.
				this.document.DocUndoManager.OpenEntry(
					UndoManager.UndoType.New,
					ResourceHelper.GetString("strToolCopyParallel"));

				if (this.objectCopied is BaseLine line2d)
				{
					Line2 line = new Line2(
						new Vector2(this.viewMan.WCtoViewManC(line2d.StartPoint)),
						new Vector2(this.viewMan.WCtoViewManC(line2d.EndPoint)));

					double dist = this.toolCopyParallelOptions.Distance;
					// The distance grows as in CursorCopyParallel.Update so the inserted copies
					// match the preview.
					for (int i = 0; i < this.toolCopyParallelOptions.NumberOfCopies; i++)
					{
						Line2 parallel = line.CreateParallel(dist);
						BaseLine newLine = new BaseLine(
							this.document,
							line2d.IsViewSpecific,
							this.viewMan.ViewManCtoWC(parallel.p1),
							this.viewMan.ViewManCtoWC(parallel.p2),
							line2d.LineProps,
							true);

						// A view-specific source gives view-specific copies in the start view;
						// others go to the tool's foil.
						if (line2d.IsViewSpecific)
						{
							this.document.InsertExclusively(newLine, this.startViewMap, Document.UndoMode.UndoEntryClosed);
						}
						else
						{
							this.document.Insert(newLine, this.foil, Document.UndoMode.UndoEntryClosed, false);
						}

						dist += this.toolCopyParallelOptions.Distance + (i + 1) * this.toolCopyParallelOptions.IncreaseDistance;
					}
				}

				if (this.objectCopied is BasePoly poly2d)
				{
					Poly2 chain = new Poly2(this.viewMan.WCtoViewManC(poly2d.Polygon), Util.AxisType.Z);
					double dist = this.toolCopyParallelOptions.Distance;
					for (int i = 0; i < this.toolCopyParallelOptions.NumberOfCopies; i++)
					{
						Poly2 newPoly = (Poly2)chain.Clone();
						// As in the preview, a copy is skipped when the edges cannot be moved, but
						// its distance step still counts.
						if (newPoly.MoveEdgesParallel(dist))
						{
							BasePoly newBasePoly = new BasePoly(
								this.document,
								poly2d.IsViewSpecific,
								this.viewMan.ViewManCtoWC(newPoly),
								poly2d.Props2D,
								false,
								true);

							if (poly2d.IsViewSpecific)
							{
								this.document.InsertExclusively(newBasePoly, this.startViewMap, Document.UndoMode.UndoEntryClosed);
							}
							else
							{
								this.document.Insert(newBasePoly, this.foil, Document.UndoMode.UndoEntryClosed, false);
							}
						}

						dist += this.toolCopyParallelOptions.Distance + (i + 1) * this.toolCopyParallelOptions.IncreaseDistance;
					}
				}

				this.document.DocUndoManager.CloseEntry();
			}
			finally
			{
				// Enable all viewmen which have been temporarily disabled
				// before editing.
				if (changedViewFlags)
				{
					this.document.EnableAllViewMans(true);
				}
			}
		}

	#endregion
	}
}
