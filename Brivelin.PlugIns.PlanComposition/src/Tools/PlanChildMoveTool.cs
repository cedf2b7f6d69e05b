using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.PlanComposition.Plan;
using Brivelin.PlugIns.PlanComposition.PlanChild;

namespace Brivelin.PlugIns.PlanComposition.Tools
{
	/// <summary>
	/// Interactive transform tool for moving <see cref="PlanChild"/> around the sea-plane.
	/// </summary>
	public class PlanChildMoveTool : ToolOnePoint, ISnapableTool
	{
		/// <summary>
		/// Internally stores the transformed <see cref="PlanChild"/>.
		/// </summary>
		readonly BPlanChild planChild;

		/// <summary>
		/// Width of plan-child.
		/// </summary>
		readonly double width;

		/// <summary>
		/// Height of plan-child.
		/// </summary>
		readonly double height;

		/// <summary>
		/// Center of the plan-child.
		/// </summary>
		readonly Vector3 center;


		/// <summary>
		///  Constructor, called by a <see cref="Transformator"/> class.
		/// </summary>
		/// <param name="doc">The current document, where the <paramref name="planChild"/> belongs to.</param>
		/// <param name="foil">The current active foil.</param>
		/// <param name="undoText">The text to be displayed in an undo entry (eg. "Move Plan Child").</param>
		/// <param name="planChild">The plan-child which shall be transformed by this instance.</param>
		public PlanChildMoveTool(Document doc, BFoil foil, string undoText, BPlanChild planChild) : base(doc, foil, undoText, null)
		{
			if (planChild == null) throw new CyUtil.BaseArgumentNullException("planChild");
			this.planChild = planChild;

			// Cursor is a box with the extensions of the whole plan-child
			Vector3 pcMin = planChild.PCMin;
			Vector3 pcMax = planChild.PCMax;
			// Abs keeps the size positive even if PCMin and PCMax are not ordered. For example,
			// PCMin (2,1) and PCMax (10,5) give width = 8, height = 4 and center (6,3).
			width = Util.Abs(pcMax.x - pcMin.x);
			height = Util.Abs(pcMax.y - pcMin.y);
			center = new Vector3(pcMin.x + width * .5, pcMin.y + height * .5, pcMin.z);

			// create a cursor box
			Vector3 ll = new Vector3(-width * .5, -height * .5, pcMin.z);
			// The corners are relative to the center, so the cursor box is centered on the pointer
			// at the plan-child's base height.
			Vector3 lr = new Vector3(width * .5, -height * .5, pcMin.z);
			Vector3 ur = new Vector3(width * .5, height * .5, pcMin.z);
			Vector3 ul = new Vector3(-width * .5, height * .5, pcMin.z);
			Cursor.Lines3DAddLine(new Line3(ll, lr));
			Cursor.Lines3DAddLine(new Line3(lr, ur));
			Cursor.Lines3DAddLine(new Line3(ur, ul));
			Cursor.Lines3DAddLine(new Line3(ul, ll));

			// Add offsets
			ToggleOffsets.Add(ll);
			// Each corner is a selectable offset. TransferPoint adds the chosen one to the picked
			// point, so the user can place a corner instead of the center on the point.
			ToggleOffsets.Add(lr);
			ToggleOffsets.Add(ur);
			ToggleOffsets.Add(ul);

			// Standard-crosswire always on: false
			CursorStandard cs = cursor as CursorStandard;
			// The cursor may not be a CursorStandard, in which case it is left as is.
			if (cs != null) cs.DrawCrossWireAlways = false;

			// don't adjust cursor at objects
			adjustAtObjectFlags = SnapOnObjectFlags.None;
		}

		#region Methods defined in base classes

		#region from CyCore.Tools.Tool

		/// <summary>
		/// Checks whether the specified <see cref="CyCore.ViewMapGeo"/>
		/// is suitable to start this transform transaction ore not.
		/// Overrides
		/// <see cref="Brivelin.CyCore.Tools.Tool.IsContextValid(CyCore.IViewMapGeo)">Tool.IsContextValid</see>.
		/// </summary>
		/// <returns><c>true</c> if <paramref name="candidateViewMap"/> is suitable; <c>false</c> otherwise.</returns>
		/// <remarks>
		/// For 'dragging' tools the initial view/viewmap of the CyCore.Tools.Tool.
		/// mouse click is important, as the 'dragging' is performed in this view/viewmap context!
		/// Values of <paramref name="candidateViewMap"/> may be NULL, so always check for this in derived classes.</remarks>
		public override bool IsContextValid(IViewMapGeo candidateViewMap)
		{
			// Only the view map the tool was started in is accepted, since the move is computed in
			// its coordinates.
			if (candidateViewMap != null && candidateViewMap == this.startViewMap) return true;
			else return false;
		}

		#endregion

		#region from CyCore.Tools.ToolOnePoint

		/// <summary>
		/// Does the final transformation with the point
		/// specified by the user interface (mouse device).
		/// Overrides <see cref="ToolOnePoint.TransferPoint"/>.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			// point + ToggleOffset is the new center, and the move is the difference from the old
			// center. For example, center (6,3) and target (20,10) move by (14,7).
			Vector3 offset = point + ToggleOffset;

			document.MoveObject(planChild, offset - center, true);

			// make child the active child
			planChild.PlanView.ActivePlanChild = planChild;

			// One point completes the move, so the tool finishes right away.
			return Tool.Result.Finish;
		}
		#endregion

		#endregion //methods defined in base classes

		#region ISnapableTool Members

		/// <summary>
		/// Source of snaping.
		/// </summary>
		public ISnapable SnapSource { get { return planChild as ISnapable;} }

		/// <summary>
		/// Restricts the direction of 'Orto'- or 'Slave'-snapping.
		/// Returns null, as no restrition applies.
		/// </summary>
		public Vector3 RestrictedDir {	get {	return null; }	}

		/// <summary>
		/// Snaping options. Controls how attached objects are handled.
		/// </summary>
		public ToolSnapOptions SnapSnapOptions { get { return ToolSnapOptions.None; } }


		#endregion
	}
}
