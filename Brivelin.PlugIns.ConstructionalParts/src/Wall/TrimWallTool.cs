using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Trims a wall at the wall it meets: the first click picks the wall on the part that stays, the
	/// second the wall it meets; the picked wall then ends where the two centre lines cross.
	/// </summary>
	public class TrimWallTool : ChooseWallTool
	{
		/// <summary>
		/// The wall picked to be trimmed; null while the tool waits for it.
		/// </summary>
		private BaseWall wall;

		/// <summary>
		/// Where the wall was picked: the part on this side of the crossing stays.
		/// </summary>
		private Vector2 keepPoint;

		/// <summary>
		/// Constructor for TrimWallTool
		/// </summary>
		public TrimWallTool(Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, ChooseType.Wall)
		{
			exclusivityMode = ExclusiveMode.Exclusive;
		}

		/// <summary>
		/// The first wall picked is the one trimmed, the second the one it meets. A crossing outside
		/// the wall, parallel walls or a click beside the walls change nothing; the tool stays.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if (CurrentWall == null)
			{
				return Tool.Result.Handled;
			}
			if (wall == null || CurrentWall == wall)
			{
				wall = CurrentWall;
				keepPoint = new Vector2(point);
				return Tool.Result.Handled;
			}
			Line3 old = wall.CenterLine;
			Vector2 p1 = new Vector2(old.p1);
			Vector2 p2 = new Vector2(old.p2);
			Intersection2.LineIntersectionResult hit = Intersection2.IntersectionTwoLines(p1, p2,
				new Vector2(CurrentWall.CenterLine.p1), new Vector2(CurrentWall.CenterLine.p2));
			BaseWall trimmed = wall;
			wall = null;
			if (!hit.Hit)
			{
				return Tool.Result.Handled;
			}
			// Distances along the axis from p1: the crossing must lie inside the wall, and the
			// part on the side of the first click stays.
			double length = p1.GetDistanceTo(p2);
			double cut = Along(p1, p2, hit.IntersectionPoint) * length;
			if (cut <= 0 || cut >= length)
			{
				return Tool.Result.Handled;
			}
			Vector3 end = new Vector3(hit.IntersectionPoint, old.p1.z);
			Line3 newLine = Along(p1, p2, keepPoint) * length < cut
				? new Line3(new Vector3(old.p1), end)
				: new Line3(end, new Vector3(old.p2));
			bool disabledViews = document.DisableAllViewMans(ViewManEnableToggleFlags.EnableGeom);
			try
			{
				document.ReshapeObject(trimmed, new BaseObjectEventDataReshaped(old, newLine), true);
			}
			finally
			{
				if (disabledViews)
				{
					document.EnableAllViewMans(true);
				}
			}
			return Tool.Result.Handled;
		}

		/// <summary>
		/// The point's distance from p1 along the axis, in lengths of the axis.
		/// </summary>
		private static double Along(Vector2 p1, Vector2 p2, Vector2 point)
		{
			double dx = p2.x - p1.x, dy = p2.y - p1.y;
			return ((point.x - p1.x) * dx + (point.y - p1.y) * dy) / (dx * dx + dy * dy);
		}
	}
}
