using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Rotates buildings about a fix point: the first point is the fix point, the second gives the
	/// base direction, the third the direction it is turned to.
	/// </summary>
	public class RotateBuildingTool : ToolTwoPoints
	{
		private readonly bool currentOnly;

		/// <summary>
		/// Constructor for RotateBuildingTool
		/// </summary>
		public RotateBuildingTool(IViewMap viewMap, Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, bool currentOnly)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.currentOnly = currentOnly;
			this.Axis = new Vector3(0, 0, 1);
			this.BaseAxis = new Vector3(1, 0, 0);
			this.cursor = new RotateBuildingCursor(this, new BaseObjectCollList(), new Poly3List(), new Vector3(0, 0, 0));
		}

		/// <summary>
		/// The axis the buildings are turned about.
		/// </summary>
		public Vector3 Axis { get; private set; }

		/// <summary>
		/// The direction the angle is measured from.
		/// </summary>
		public Vector3 BaseAxis { get; private set; }

		/// <summary>
		/// The first point is the fix point; the second turns the buildings (the current one only, if so
		/// started) about it by the angle from the base direction to it, as one undo step.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);
			if (result != Result.Finished)
				return result;
			double angle = CalculateAngle(point);
			BEnvironment environment = AECManager.GetEnvironment(document);
			document.DocUndoManager.OpenEntry(UndoManager.UndoType.ChangeElement, undoText, null);
			try
			{
				foreach (BBuilding building in environment.Buildings)
					if (!currentOnly || building == environment.CurrentBuilding)
						foreach (BStory story in building.Stories)
							foreach (BFoil storyFoil in story.Foils.BaseObjectList)
								foreach (BaseObject element in new BaseObjectCollList(storyFoil.BaseObjectList))
									if (element.IsMutableBy(Modifications.Rotate) && element.GetMutationParent(Modifications.Rotate) == null)
									{
										element.Rotate(StartPoint, Axis, -angle, true);
										document.OnBaseObjectModified(element, BaseObjectEventDescription.Set, null);
									}
			}
			finally
			{
				document.DocUndoManager.CloseEntry();
			}
			UpdateAllViews(ViewUpdateReason.Update);
			return result;
		}

		/// <summary>
		/// The angle from the base direction to the direction from the fix point to the point, about the axis.
		/// </summary>
		public double CalculateAngle(Vector3 point)
		{
			if (StartPoint == null)
				return 0.0;
			double dx = point.x - StartPoint.x;
			double dy = point.y - StartPoint.y;
			if (dx == 0.0 && dy == 0.0)
				return 0.0;
			return System.Math.Atan2(dy, dx) - System.Math.Atan2(BaseAxis.y, BaseAxis.x);
		}
	}
}
