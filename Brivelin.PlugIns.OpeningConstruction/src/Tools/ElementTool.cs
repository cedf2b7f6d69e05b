/*
 * Tool that places a frame element between two picked raster nodes on a construction view.
 * ConstructionRasterToolConstraint snaps the picked points to the raster, and the constructor sets
 * up a crosshair cursor. When the two-point base tool completes, InsertObject copies the raster
 * nodes of the start and current points into the ElementFrame of the tool's ElementProperties and
 * inserts an ElementObject. The tool then resets its start point and count and keeps running for
 * the next element.
 */
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Brivelin.PlugIns.OpeningConstruction.Tools;

namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
	public class ElementTool : ToolTwoPoints
	{
		private readonly ElementProperties elementProperties;

		public ElementTool(Document doc, BViewConstruction viewFoil, int subType) : base(doc, viewFoil,
			ResourceHelper.GetString("strElementObject"), null, ExclusiveMode.NotAllowed)
		{

			if (viewFoil == null)
			{
				throw new BaseArgumentNullException("viewFoil");
			}

			elementProperties = new ElementProperties(viewFoil.Construction, subType);

			ToolConstraintStack.Push(new ConstructionRasterToolConstraint(viewFoil));

			// The base tool may already have created a cursor. If it is a CursorStandard it is
			// switched to a crosshair, and if there is none a crosshair cursor is created.
			if (cursor == null)
			{
				cursor = new CursorStandard(this, CursorStandard.CursorType.CrossHair);
			}
			else
			{
				CursorStandard cursorStandard = cursor as CursorStandard;
				if (cursorStandard != null)
				{
					cursorStandard.TypeOfCursor = CursorStandard.CursorType.CrossHair;
				}
			}
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList();

                basePropertiesCollList.Add(elementProperties);

				return basePropertiesCollList;
			}
		}

		/// <summary>
		/// Continue is returned even after an insertion so the tool stays active. Resetting
		/// startPoint and count makes the next element start from scratch.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			if (base.TransferPoint(point) == Result.Success)
			{
				InsertObject();

				startPoint = null;
				count = 0;
			}

			return Result.Continue;
		}

		private void InsertObject()
		{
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

			// Only ElementFrame elements are placed; any other element type in the properties
			// makes insertion do nothing.
			var elementFrame = elementProperties.Element as ElementFrame;
			if (elementFrame == null)
			{
				return;
			}

			Objects.RasterObject rasterObject = null;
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

			if (startPoint == null || currentPoint == null)
			{
				return;
			}

			// Unlike CasementTool, the nodes are not reordered. Node1 takes the start point's node
			// and Node2 the current point's node, and equal nodes are not rejected here.
			var rasterNode1 = rasterObject.RasterReference.GetRasterNode(new Vector2(startPoint));
			var rasterNode2 = rasterObject.RasterReference.GetRasterNode(new Vector2(currentPoint));

			if (rasterNode1 == null || rasterNode2 == null)
			{
				return;
			}

			elementFrame.Node1.CopyValuesFrom(rasterNode1);
			elementFrame.Node2.CopyValuesFrom(rasterNode2);

			var elementObject = new ElementObject(document, elementProperties);

			// View managers are re-enabled in finally only when this call disabled them, so they
			// come back on even if insertion throws.
			bool toggleViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.CallRedraw);
			try
			{
				document.InsertExclusively(elementObject, currentViewMap, undoText);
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
