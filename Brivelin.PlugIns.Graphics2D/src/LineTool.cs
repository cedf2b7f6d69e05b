/*
 * Turns two picked points into a line: each point passes through the base transfer, and once two
 * are held the line is built from the start and current points, inserted into the document, and
 * the count is reset.
 */
namespace Brivelin.PlugIns.Graphics2D
{
	using Brivelin.CyMath;

	using Brivelin.CyCore;
	using Brivelin.CyCore.BaseUtils;
	using Brivelin.CyCore.Graphics2D;
	using Brivelin.CyCore.Collections;
	using Brivelin.CyCore.Cursors;
	using Brivelin.CyCore.Tools;
	
	public class LineTool : Brivelin.CyCore.Tools.ToolTwoPoints
	{
		#region Functionality
		private readonly Line2DProperties lineProps;

		public LineTool(Document doc, BFoil foil) : base(doc, foil, ResourceHelper.GetString("strLine"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.SingleView)
		{
			restrictToWorkingPlane = false;
			// Reuses the application's registered line settings, creating a fresh set only when
			// none exists.
			lineProps = (Line2DProperties)Application.BaseProps.FindBaseProperties(typeof(BaseLine), 0);
			if (lineProps == null)
			{
				lineProps = new Line2DProperties(typeof(BaseLine), 0);
			}
			cursor = new CursorStandard(this, CursorStandard.CursorType.Point);
		}

		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if (Count >= 2)
			{
				EndTool();
				// Resetting lets the next click start a new line without reactivating the tool.
				count = 0;
			}
			return Result.NoUpdate;
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList p = new BasePropertiesCollList();
				p.Add(lineProps);
				return p;
			}
		}

		private void EndTool()
		{
			UpdateAllViews(ViewUpdateReason.Normal);

			bool isVSP = false;
			// Only a 2D view manager can request a view-specific line; any other view leaves it
			// false.
			ViewMan2D vm2d = startViewMap.ViewMan as ViewMan2D;
			if (vm2d != null)
			{
				isVSP = vm2d.PrefersViewSpecific;
			}

			BaseLine b = new BaseLine(document, isVSP, StartPoint, CurrentPoint, lineProps, true);

			if (b.IsViewSpecific)
			{
				document.InsertExclusively(b, startViewMap, undoText);
			}
			else
			{
				document.Insert(b, foil, undoText);
			}
		}
		#endregion
	}
}
