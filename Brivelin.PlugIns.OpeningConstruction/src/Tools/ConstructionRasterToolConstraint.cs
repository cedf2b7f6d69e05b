/*
 * Snaps tool points to the intersections of a construction raster. The constructor precomputes
 * every grid node from the cumulative field sizes of the first RasterObject on the foil.
 * ConstrainPoint then moves each incoming point onto the nearest of those nodes.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Brivelin.PlugIns.OpeningConstruction.Tools;

namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
	public class ConstructionRasterToolConstraint : ToolConstraint
	{
		/// <summary>
		/// This list stays null when the foil holds no RasterObject, and in that case
		/// ConstrainPoint leaves points unchanged.
		/// </summary>
		private readonly Vector3List rasterPoints;

		public ConstructionRasterToolConstraint(BViewConstruction viewFoil)
		{
			if (viewFoil == null)
			{
				throw new BaseArgumentNullException("viewFoil");
			}

			foreach (IBaseObject baseObject in viewFoil.BaseObjectList)
			{
				RasterObject rasterObject = baseObject as RasterObject;
				if (rasterObject == null)
				{
					// Objects that are not a RasterObject are skipped; the first raster found in
					// the list is used.
					continue;
				}

				int fieldCountX = rasterObject.RasterReference.FieldsX.Count;
				int fieldCountY = rasterObject.RasterReference.FieldsY.Count;

				// The list holds the origin, then the x-axis nodes, then the y-axis nodes, then
				// the interior nodes. For example, FieldsX {1, 2} and FieldsY {3} give capacity
				// 3*2 = 6 and the points (0,0), (1,0), (3,0), (0,3), (1,3), (3,3).
				rasterPoints = new Vector3List((fieldCountX + 1)*(fieldCountY + 1));
				rasterPoints.Add(new Vector3(0.0, 0.0, 0.0));

				double x = 0.0;
				double y = 0.0;

				for (int i = 0; i < fieldCountX; i++)
				{
					x += rasterObject.RasterReference.FieldsX[i];
					rasterPoints.Add(new Vector3(x, 0.0, 0.0));
				}

				for (int i = 0; i < fieldCountY; i++)
				{
					y += rasterObject.RasterReference.FieldsY[i];
					rasterPoints.Add(new Vector3(0.0, y, 0.0));
				}

				// Interior nodes pair every cumulative x with every cumulative y. Because the axis
				// nodes were added above, the list covers each grid node once.
				x = 0.0;
				for (int i = 0; i < fieldCountX; i++)
				{
					x += rasterObject.RasterReference.FieldsX[i];
					y = 0.0;
					for (int j = 0; j < fieldCountY; j++)
					{
						y += rasterObject.RasterReference.FieldsY[j];
						rasterPoints.Add(new Vector3(x, y, 0.0));
					}
				}

				return;
			}
		}

		public override bool ConstrainPoint(Tool tool, ref Vector3 point)
		{
			if (point != null && rasterPoints != null && rasterPoints.Count > 0)
			{
				Vector3 nearestPoint = rasterPoints.GetNearestPoint(point);
				if (nearestPoint != null)
				{
					// The point is changed in place through the ref argument, and returning true
					// reports that it was constrained.
					point.CopyValuesFrom(nearestPoint);
					return true;
				}
			}

			return false;
		}
	}
}
