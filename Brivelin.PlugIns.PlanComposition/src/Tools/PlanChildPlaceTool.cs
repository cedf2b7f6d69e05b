using System;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;

namespace Brivelin.PlugIns.PlanComposition.Tools
{
	/// <summary>
	/// Interactive tool for entering plan-child by left-clicking into the view.
	/// </summary>
	public class PlanChildPlaceTool : ToolOnePoint
	{
		/// <summary>
		/// The view map shown by the plan-child to be created.
		/// </summary>
		readonly IViewMap viewMap;

		/// <summary>
		/// Width of plan-child to be created.
		/// </summary>
		readonly double width;

		/// <summary>
		/// Height of plan-child to be created.
		/// </summary>
		readonly double height;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PlanChildPlaceTool(Document doc, BFoil foil, string undoText, ViewMap2D viewMap)
			: base(doc, foil, undoText, null)
		{
			if (viewMap == null) throw new CyUtil.BaseArgumentNullException("viewMap");
			// StartViewMap is set by the base constructor. The new plan-child belongs to that plan
			// view.
			if (!(this.StartViewMap is ViewMapPlan))
				throw new CyUtil.BaseInvalidOperationException("This tool is expected to be started in a Plan-View!");
			this.viewMap = viewMap;

			// Cursor is a box with the extensions of the whole plan-child
			Vector2 vpMin, vpMax;
			viewMap.ViewPortViewManC(out vpMin, out vpMax);
			this.width = Util.Abs(vpMax.x - vpMin.x);
			this.height = Util.Abs(vpMax.y - vpMin.y);

			double zoom = viewMap.ViewMan2D.Scale;
			double initZoom = ((ViewMan2D)this.StartViewMap.ViewMan).Scale;
			// The frame size is converted from the shown view's scale to the plan's scale. For
			// example, a viewport width of 10 at Scale 100 placed into a plan at Scale 50 gives width
			// = 5.
			width = width / zoom * initZoom;
			height = height / zoom * initZoom;

			// create a cursor box
			Vector3 ll = new Vector3(-width * .5, -height * .5, 0);
			Vector3 lr = new Vector3(width * .5, -height * .5, 0);
			Vector3 ur = new Vector3(width * .5, height * .5, 0);
			Vector3 ul = new Vector3(-width * .5, height * .5, 0);
			Cursor.Lines3DAddLine(new Line3(ll, lr));
			Cursor.Lines3DAddLine(new Line3(lr, ur));
			Cursor.Lines3DAddLine(new Line3(ur, ul));
			Cursor.Lines3DAddLine(new Line3(ul, ll));

			// Add offsets
			ToggleOffsets.Add(ll);
			ToggleOffsets.Add(lr);
			ToggleOffsets.Add(ur);
			ToggleOffsets.Add(ul);

			// don't adjust cursor at objects
			this.adjustAtObjectFlags = SnapOnObjectFlags.None;
		}

		/// <summary>
		/// Is called when it is activated (eg. when its name in a context menu is selected).
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();

			// Make plan-view an snapable object
			SnapSettings snap = Application.Settings.Snap;
			if (snap.Enabled)
			{
				// The Contains checks keep the global snap list free of duplicates. This tool does
				// not remove these types again afterwards.
				if (!snap.SnapableObjects.Contains(typeof(BViewPlan)))
					snap.SnapableObjects.Add(typeof(BViewPlan));
				if (!snap.SnapableObjects.Contains(typeof(BPlanChild2D)))
					snap.SnapableObjects.Add(typeof(BPlanChild2D));
			}

		}

		#region Methods defined in base classes

		/// <summary>
		/// Does the final transformation with the point
		/// specified by the user interface (mouse device).
		/// Overrides <see cref="ToolOnePoint.TransferPoint"/>.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			Vector3 pos = point + ToggleOffset;
			// p1 and p2 are the lower-left and upper-right corners of a width by height box centered on the
			// placed point.
			Vector3 p1 = new Vector3(pos.x - width * .5, pos.y - height * .5, pos.z);
			Vector3 p2 = new Vector3(pos.x + width * .5, pos.y + height * .5, pos.z);

			// Add new plan child
			BPlanChild2D plnchl = new BPlanChild2D(Document, p1, p2, viewMap, this.startViewMap as ViewMapPlan);
			document.InsertExclusively(plnchl, StartViewMap, undoText);

			return Tool.Result.Finish;
		}
		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			if (candidateViewMap != null && candidateViewMap == this.startViewMap) return true;
			else return false;
		}
		#endregion
	}

}
