using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.PlanComposition;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;
using ResourceHelper = Brivelin.PlugIns.PlanComposition.ResourceHelper;

namespace PlanInteraction
{
	#region PlanRectangleTool class

	/// <summary>
	/// Interactive Rectangle Tool for entering plan-child by left-clicking into the view.
	/// </summary>
	internal class PlanRectangleTool : ToolRectangle
	{
		private readonly bool createObject;
		private readonly IViewMap viewMap;

		/// <summary>
		/// Constructor.
		/// </summary>
		internal PlanRectangleTool(Document doc, BFoil foil, string undoText, bool createObject)
			: this(doc, foil, undoText, createObject, null)
		{ }
		internal PlanRectangleTool(Document doc, BFoil foil, string undoText, bool createObject, IViewMap viewMap)
			: base(doc, foil, undoText, null, Tool.ExclusiveMode.Standard, 2, RectType.Rectangle)
		{
			// The created plan-child is tied to the start view map, so it must be a plan view.
			if (!(this.StartViewMap is ViewMapPlan))
				throw new Brivelin.CyUtil.BaseInvalidOperationException("This tool is expected to be started in a Plan-View!");

			this.viewMap = viewMap;
			this.createObject = createObject;
			CreateDefaultCursor(false);
		}

		/// <summary>
		/// Checks whether the specified <see cref="ViewMapGeo"/>
		/// is suitable to start this transaction ore not.
		/// Overrides
		/// <see cref="Tool.IsContextValid">Tool.IsContextValid</see>.
		/// </summary>
		/// <returns><c>true</c> if <paramref name="candidateViewMap"/> is suitable; <c>false</c> otherwise.</returns>
		/// <remarks>
		/// For 'dragging' tools the initial view/viewmap of the
		/// mouse click is important, as the 'dragging' is performed in this view/viewmap context!
		/// Values of <paramref name="candidateViewMap"/> may be NULL, so always check for this in derived classes.</remarks>
		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			if (candidateViewMap != null && candidateViewMap == this.startViewMap) return true;
			else return false;
		}

		#region Methods defined in base classes
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			Result res = base.TransferPoint(point);
			// The base collects the points. The object is created only once both rectangle points
			// are in; before that the base result is passed on.
			if (this.Count == this.NumberOfPoints)
			{
				// Make a spatial box from start point and current point after all points are transferred
				Vector3 start = this.StartPoint, current = this.CurrentPoint;
				// Min/Max orders the corners regardless of drag direction. For example, start
				// (5,8) and current (1,2) give pcMin (1,2) and pcMax (5,8).
				Vector3 pcMin = new Vector3(Util.Min(start.x, current.x), Util.Min(start.y, current.y), Util.Min(start.z, current.z));
				Vector3 pcMax = new Vector3(Util.Max(start.x, current.x), Util.Max(start.y, current.y), Util.Max(start.z, current.z));

				// Add new plan child if allowed
				if (createObject)
				{
					// When createObject is false, the rectangle is still drawn and the tool
					// finishes, but nothing is inserted.
					BPlanChild2D plnchl = new BPlanChild2D(Document, pcMin, pcMax, startViewMap as ViewMapPlan);
					document.InsertExclusively(plnchl, StartViewMap, undoText);
				}
				return Tool.Result.Finish;
			}
			else return res;
		}
		#endregion
	}

	#endregion


	#region PlanChildResizeTool class

	/// <summary>
	/// Interactive transform tool for resizing <see cref="PlanChild"/>.
	/// </summary>
	class PlanChildResizeTool : ToolRectangle, ISnapableTool
	{
		/// <summary>
		/// Internally stores the transformed <see cref="PlanChild"/>.
		/// </summary>
		private readonly BPlanChild planChild;

		/// <summary>
		///  Constructor, called by a <see cref="Transformator"/> class.
		///  <paramref name="planChild">The plan-child which shall be transformed by this instance.</paramref>
		///  <paramref name="fixedPoint">The fixed point, describing the shrink/extend of the <see cref="planChild"/>.</paramref>
		/// </summary>
		public PlanChildResizeTool(Document doc, BFoil foil, string undoText, BPlanChild planChild, Vector3 fixedPoint)
			: base(doc, foil, "", null, Tool.ExclusiveMode.Standard, 2, RectType.Rectangle)
		{
			if (planChild == null) throw new Brivelin.CyUtil.BaseArgumentNullException("planChild");
			this.planChild = planChild;

			// Vector3 is a reference type here, so a missing fixed point is rejected.
			if (fixedPoint == null) throw new Brivelin.CyUtil.BaseArgumentNullException("fixedPoint");

			CreateDefaultCursor(false);

			// Standard-crosswire always on: false
			CursorStandard cs = cursor as CursorStandard;
			if (cs != null) cs.DrawCrossWireAlways = false;
			adjustAtObjectFlags = SnapOnObjectFlags.None;

			// The fixed point becomes the first rectangle point (StartPoint), so the user's next
			// pick is the opposite corner.
			base.TransferPoint(fixedPoint);
		}

		#region Methods defined in base classes

		#region from CyCore.Tools.Tool

		/// <summary>
		/// Checks whether the specified <see cref="ViewMapGeo"/>
		/// is suitable to start this transform transaction ore not.
		/// Overrides CyCore.Tools.Tool.IsContextValid.
		/// </summary>
		/// <returns><c>true</c> if <paramref name="candidateViewMap"/> is suitable; <c>false</c> otherwise.</returns>
		/// <remarks>
		/// For 'dragging' tools the initial view/viewmap of the
		/// mouse click is important, as the 'dragging' is performed in this view/viewmap context!
		/// Values of <paramref name="candidateViewMap"/> may be NULL, so always check for this in derived classes.</remarks>
		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			if (candidateViewMap != null && candidateViewMap == this.startViewMap) return true;
			else return false;
		}

		/// <summary>
		/// Does the final transformation with the point (from mouse movement) handed over.
		/// <param name="point">The point whereto the mouse has been moved.</param>
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			// The entry stays open until CloseEntry below, so removing, reinitialising and
			// reinserting the representation form one undo step.
			document.DocUndoManager.OpenEntry(UndoManager.UndoType.SizeObj, ResourceHelper.GetString("strUndoPlanChildSize"));

			ViewMan vm = planChild.PlanView.ViewMan;

			// Disable the ViewMan so no reactualization is done
			vm.Disable(true);

			// Remove the 2D representation
			planChild.RemoveRepresentation(vm, false);

			// Recalculate the point-cloud of the plan-child
			planChild.Init(this.StartPoint, CurrentPoint, true);

			// Create a new 2D representation
			planChild.Insert2DRep(vm as ViewMan2D);

			// Reenable the ViewMan so the changes are aktive by the next repaint
			vm.Enable(true);
			// As in the move tool, the changed plan-child becomes the active one.
			planChild.PlanView.ActivePlanChild = planChild;
			document.DocUndoManager.CloseEntry();
			return Tool.Result.Finish;
		}
		#endregion
		#endregion //methods defined in base classes

		#region ISnapableTool Members

		/// <summary>
		/// Source of snaping.
		/// </summary>
		public ISnapable SnapSource { get { return planChild as ISnapable; } }

		/// <summary>
		/// Restricts the direction of 'Orto'- or 'Slave'-snapping.
		/// Returns null, as no restrition applies.
		/// </summary>
		public Vector3 RestrictedDir { get { return null; } }

		/// <summary>
		/// Snaping options. Controls how attached objects are handled.
		/// </summary>
		public ToolSnapOptions SnapSnapOptions { get { return ToolSnapOptions.None; } }


		#endregion
	}

	#endregion
}
