/*
 * Interactive tool that places a casement on a construction view from two picked opposite corners.
 * The ConstructionRasterToolConstraint pushed in the constructor snaps each picked point to the
 * raster grid. When the rectangle base reports both points, InsertObject maps them to raster nodes
 * and orders them into left-bottom and right-top corners. It then inserts a CasementObject built
 * from the tool's single CasementProperties. The point list is cleared afterwards, so the tool
 * stays active for the next casement.
 */
using System;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.OpeningConstruction;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Brivelin.PlugIns.OpeningConstruction.Tools;

namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
	internal class CasementTool : ToolRectangle
	{
		/// <summary>
		/// There is one properties instance per tool. Its corner nodes are overwritten on every
		/// insertion, and Properties hands out this same instance.
		/// </summary>
		private readonly CasementProperties casementProperties;

		public CasementTool(Document doc, BViewConstruction viewFoil, int subType) : base(doc, viewFoil,
			ResourceHelper.GetString("strCasementObject"), null, ExclusiveMode.NotAllowed, 2, RectType.TwoPoints)
		{

			if (viewFoil == null)
			{
				throw new BaseArgumentNullException("viewFoil");
			}

			casementProperties = new CasementProperties(viewFoil.Construction, subType);

			ToolConstraintStack.Push(new ConstructionRasterToolConstraint(viewFoil));

			CreateDefaultCursor(false);
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList();

				basePropertiesCollList.Add(casementProperties);

				return basePropertiesCollList;
			}
		}

		/// <summary>
		/// Continue is returned even after a completed rectangle, which keeps the tool running.
		/// Clearing Points and Count makes the next click start a fresh rectangle.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			if (base.TransferPoint(point) == Result.Success)
			{
				InsertObject();

				Points.Clear();
				Count = 0;
			}

			return Result.Continue;
		}

		private void InsertObject()
		{
			// Insertion only happens in a 2D view manager that prefers view-specific content; in
			// any other view the picked points are dropped without inserting anything.
			ViewMan2D viewMan2D = currentViewMap.ViewMan as ViewMan2D;
			if (viewMan2D == null || viewMan2D.PrefersViewSpecific == false)
			{
				return;
			}

			BViewConstruction viewConstruction = foil as BViewConstruction;
			if (viewConstruction == null)
			{
				return;
			}

			Objects.RasterObject rasterObject = null;
			// The first RasterObject on the foil defines the grid, the same one the snapping
			// constraint uses.
			foreach (IBaseObject baseObject in viewConstruction.BaseObjectList)
			{
				rasterObject = baseObject as Objects.RasterObject;
				if (rasterObject != null)
				{
					break;
				}
			}

			if (rasterObject == null)
			{
				return;
			}

			if (Points.Count < 2)
			{
				return;
			}

			RasterNode rasterNode11 = rasterObject.RasterReference.GetRasterNode(new Vector2(Points[0]));
			RasterNode rasterNode12 = rasterObject.RasterReference.GetRasterNode(new Vector2(Points[1]));

			if (rasterNode11 == null || rasterNode12 == null)
			{
				return;
			}


			// The corners are ordered whatever the drag direction: picks at nodes (3,1) and (1,4)
			// give left-bottom (1,1) and right-top (3,4).
			RasterNode rasterNode2 = new RasterNode(rasterObject.RasterReference, Brivelin.CyMath.Util.Min(rasterNode11.NodeX, rasterNode12.NodeX),
				Brivelin.CyMath.Util.Min(rasterNode11.NodeY, rasterNode12.NodeY));
			RasterNode rasterNode3 = new RasterNode(rasterObject.RasterReference, Brivelin.CyMath.Util.Max(rasterNode11.NodeX, rasterNode12.NodeX),
				Brivelin.CyMath.Util.Max(rasterNode11.NodeY, rasterNode12.NodeY));

			// Corners that share a column or a row would give a casement of zero width or height,
			// so nothing is inserted.
			if (rasterNode2.NodeX == rasterNode3.NodeX || rasterNode2.NodeY == rasterNode3.NodeY)
			{
				return;
			}


			casementProperties.Casement.NodeLeftBottom.CopyValuesFrom(rasterNode2);
			casementProperties.Casement.NodeRightTop.CopyValuesFrom(rasterNode3);

			CasementObject casementObject = new CasementObject(document, casementProperties);

			// View managers are re-enabled in finally only if this call actually disabled them, so
			// an exception during insertion does not leave the views switched off.
			bool toggleViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.CallRedraw);
			try
			{
				document.InsertExclusively(casementObject, currentViewMap, undoText);
			}
			finally
			{
				if (toggleViewMans)
				{
					document.EnableAllViewMans(true);
				}
			}
		}
	}
}
