/*
 * Two-point tool that draws a line parallel to the segment the user gives. The first point brings
 * up a distance options control. The second point inserts a BaseLine offset by Distance, then
 * resets the point count so the next click starts a new line. The offset is computed in the 2D
 * view manager's coordinates and converted back to world coordinates for insertion. The default
 * distance is 0.25, and a plug-in configuration category with a "Distance" value replaces it.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Draws a line at a distance parallel to the two points the user gives (left of the
	/// direction for a positive distance).
	/// </summary>
	public class LineToolParallel : ToolTwoPoints
	{
		/// <summary>
		/// The line properties registered for BaseLine, or new ones if none are registered; every
		/// inserted line uses them.
		/// </summary>
		private readonly Line2DProperties lineProps;
		private const double DEFDIST = 0.25;
		/// <summary>
		/// Starts at DEFDIST and may be replaced from configuration in the constructor.
		/// </summary>
		private double distance = DEFDIST;

		public LineToolParallel(Document doc, BFoil foil) : base(doc, foil, ResourceHelper.GetString("strLine"), null, ExclusiveMode.SingleView)
		{
			// Points are not limited to the working plane.
			restrictToWorkingPlane = false;
			lineProps = (Line2DProperties)Application.BaseProps.FindBaseProperties(typeof(BaseLine), 0);
			if (lineProps == null)
			{
				lineProps = new Line2DProperties(typeof(BaseLine), 0);
			}

			// If the category is missing, distance keeps DEFDIST.
			string cfgCatName = GlobalConfig.GetCategoryName(CyConfigCategoryType.Plugin, this);
			CyConfigCategory lineToolCfgCat = GlobalConfig.Categories[cfgCatName];
			if (lineToolCfgCat != null)
			{
				distance = lineToolCfgCat.GetValue<double>("Distance", DEFDIST);
			}

			cursor = new CursorParallel(this);
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				// A new list is built on each read.
				BasePropertiesCollList p = new BasePropertiesCollList();
				p.Add(lineProps);
				return p;
			}
		}

		public double Distance
		{
			get { return distance; }
			set
			{
				// Views are redrawn only when the value really changes; a near-equal value is
				// ignored.
				if (!Util.NearEqual(distance, value))
				{
					distance = value;
					UpdateAllViews(ViewUpdateReason.Option);
				}
			}
		}

		/// <summary>
		/// The parallel to the line from the start point to the current point, in view manager
		/// coordinates.
		/// </summary>
		public Line2 ParallelLine
		{
			get
			{
				// Null while there is no start point, no current point, or the start view is not
				// 2D.
				ViewMan2D manager = startViewMap != null ? startViewMap.ViewMan as ViewMan2D : null;
				if (manager == null || StartPoint == null || CurrentPoint == null)
				{
					return null;
				}
				Line2 line = new Line2(new Vector2(manager.WCtoViewManC(StartPoint)), new Vector2(manager.WCtoViewManC(CurrentPoint)));
				// The offset is applied to the screen-plane line before it is converted back to
				// world coordinates.
				return line.CreateParallel(distance);
			}
		}

		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			// Count is the number of points given so far.
			if (Count == 1)
			{
				optionsControl = new DistanceOptionsControl(this);
			}
			else if (Count >= 2)
			{
				AddLine();
				optionsControl = null;
				// Resets the point count so the next click starts a new line.
				count = 0;
			}
			return Result.NoUpdate;
		}

		private void AddLine()
		{
			// Redraws the views before inserting.
			UpdateAllViews(ViewUpdateReason.Normal);
			ViewMan2D man2D = startViewMap != null ? startViewMap.ViewMan as ViewMan2D : null;
			Line2 parallel = ParallelLine;
			// Nothing is inserted for a missing view manager or a zero-length line.
			if (man2D == null || parallel == null || parallel.p1.NearEqual(parallel.p2))
			{
				return;
			}
			// Whether the line is view-specific follows the start view manager's preference.
			BaseLine b = new BaseLine(document, man2D.PrefersViewSpecific, man2D.ViewManCtoWC(parallel.p1), man2D.ViewManCtoWC(parallel.p2), lineProps, true);
			if (b.IsViewSpecific)
			{
				// A view-specific line goes only into the view where the tool was started; any
				// other line goes into the tool's foil.
				document.InsertExclusively(b, startViewMap, undoText);
			}
			else
			{
				document.Insert(b, foil, undoText);
			}
		}
	}
}
