/*
 * Tool that inserts a BasePoint at every point the user gives, with the registered or new point
 * properties. Each click completes one insertion at once, so the tool keeps no point state between
 * clicks. A point is view-specific only when the current view is 2D and prefers view-specific
 * objects.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Places a 2D point at each point the user gives.
	/// </summary>
	public class PointTool : Tool
	{
		private readonly Point2DProperties pointProps;

		public PointTool(Document doc, BFoil foil, string undoText) : base(doc, foil, undoText, null, ExclusiveMode.None)
		{
			// Points are not restricted to the working plane.
			restrictToWorkingPlane = false;
			// Reuses the BasePoint properties registered with the application; new ones are made
			// only if none are found.
			pointProps = (Point2DProperties)Application.BaseProps.FindBaseProperties(typeof(BasePoint), 0);
			if (pointProps == null)
			{
				pointProps = new Point2DProperties(typeof(BasePoint), 0);
			}
			cursor = new CursorStandard(this, CursorStandard.CursorType.Point);
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList p = new BasePropertiesCollList();
				p.Add(pointProps);
				return p;
			}
		}

		protected override Result TransferPoint(Vector3 point)
		{
			// Outside a 2D view the point is never view-specific.
			bool isVSP = false;
			ViewMan2D vm2d = currentViewMap != null ? currentViewMap.ViewMan as ViewMan2D : null;
			if (vm2d != null)
			{
				isVSP = vm2d.PrefersViewSpecific;
			}
			BasePoint b = new BasePoint(document, isVSP, point, pointProps, true);
			// A view-specific point is inserted only into the current view; any other point goes
			// into the tool's foil.
			if (b.IsViewSpecific)
			{
				document.InsertExclusively(b, currentViewMap, undoText);
			}
			else
			{
				document.Insert(b, foil, undoText);
			}
			return Result.NoUpdate;
		}
	}
}
