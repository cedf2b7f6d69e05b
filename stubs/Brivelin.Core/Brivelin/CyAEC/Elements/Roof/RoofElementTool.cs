// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Places an element (roof window, panel) on a roof crease: a point taken finds the crease under
	/// it (<see cref="BaseRoof.GetRoofCreaseAtPos"/>) and the roof surface that holds it in plan.
	/// </summary>
	public abstract class RoofElementTool : ToolOnePoint
	{
		/// <summary>The object the cursor shows, cloned into the roof when placed.</summary>
		protected BaseObject cursoringObject;

		/// <summary>While set, the tool's cursor is not updated (nor the views invalidated).</summary>
		protected bool suppressCursorUpdates;

		/// <summary>The element the cursor carries (the one the tool inserts a copy of).</summary>
		public BaseObject CursoringObject
		{
			get { return cursoringObject; }
		}


		protected RoofElementTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
			: base(doc, foil, undoText, cursor)
		{
			toggleOffsets = ToggleOffsets;
		}

		/// <summary>The crease under the current point, or null.</summary>
		public RoofCrease InsertionRoofCrease { get; protected set; }

		/// <summary>The surface polygon of the crease under the current point, or null.</summary>
		public Poly3 InsertionRoofCreaseSurface { get; protected set; }

		/// <summary>Whether the element fits where the cursor is.</summary>
		public bool ValidPosition { get; protected set; }

		/// <summary>Draws the cursor in the view: the renderer's work, the stand-in draws nothing.</summary>
		protected virtual void UpdateCursor(IViewMapGeo viewMap)
		{
		}

		/// <summary>Draws the 3D cursor: the renderer's work, the stand-in draws nothing.</summary>
		protected virtual void UpdateCursor3D()
		{
		}

		/// <summary>The point the element is placed at while it stays fixed (null: it follows the cursor).</summary>
		public virtual Vector3 FixedTargetPoint
		{
			get { return null; }
		}

		/// <summary>Called when the cursor enters a crease.</summary>
		protected virtual void OnEnteringRoofCrease()
		{
		}

		/// <summary>Called when the cursor leaves the crease it was on.</summary>
		protected virtual void OnLeavingRoofCrease(RoofCrease lastInsertionRoofCrease)
		{
		}

		/// <summary>Sets the offsets the TAB key switches between for the current element.</summary>
		protected virtual void UpdateToggleOffsets()
		{
		}

		protected override Result TransferPoint(Vector3 point)
		{
			FollowRoofCrease(point);
			return Result.Continue;
		}

		/// <summary>The cursor moved: the crease under it is found (the view then updates the tool's cursor on it).</summary>
		public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);
			if (currentPoint != null)
				FollowRoofCrease(currentPoint);
			return result;
		}

		/// <summary>Finds the crease under the point; the carried panel or window lies on it, the tool hears of leaving and entering creases.</summary>
		private void FollowRoofCrease(Vector3 point)
		{
			RoofCrease lastCrease = InsertionRoofCrease;
			FindRoofCrease(point);
			// A roof panel or window the cursor carries lies on the crease under it; the tool hears of leaving and entering creases.
			if (InsertionRoofCrease != null && cursoringObject is BaseRoofPanel)
				((BaseRoofPanel)cursoringObject).SetParentRoofCrease(InsertionRoofCrease);
			if (InsertionRoofCrease != null && cursoringObject is BaseRoofWindow)
				((BaseRoofWindow)cursoringObject).SetParentRoofCrease(InsertionRoofCrease);
			if (lastCrease != null && lastCrease != InsertionRoofCrease)
				OnLeavingRoofCrease(lastCrease);
			if (InsertionRoofCrease != null && lastCrease != InsertionRoofCrease)
				OnEnteringRoofCrease();
		}

		/// <summary>Finds the crease of a roof of the document under the point (and its surface there).</summary>
		private void FindRoofCrease(Vector3 point)
		{
			InsertionRoofCrease = null;
			InsertionRoofCreaseSurface = null;
			ValidPosition = false;
			Brivelin.CyAEC.Model.BEnvironment environment = AECManager.GetEnvironment(document);
			if (environment == null)
				return;
			foreach (BaseRoof roof in environment.GetObjects(Brivelin.CyAEC.Model.ObjectSearchScope.Everthing, null, typeof(BaseRoof), true))
			{
				RoofCrease crease = roof.GetRoofCreaseAtPos(point);
				if (crease == null)
					continue;
				InsertionRoofCrease = crease;
				foreach (AECRoofSurface surface in roof.FindChildren(typeof(AECRoofSurface), true))
					if (surface.RoofSurface != null && surface.RoofSurface.IsPointInside(point))
						InsertionRoofCreaseSurface = surface.RoofSurface;
				ValidPosition = true;
				break;
			}
		}
	}
}
