/*
 * Acts as a hit-test for the panel-removal tool rather than a real constraint: it never changes
 * the point and always returns false. It casts the view ray through the cursor point and stores
 * the first panel hit in CurrentPoly. When the ray does not meet a panel's plane, it falls back to
 * a projection for panels seen edge-on.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.SolarPlants.Tools
{
	/// <inheritdoc />
	public class ToolConstraintPanel : ToolConstraint
	{
		#region ToolConstraint Members

		/// <inheritdoc />
		public override bool ConstrainPoint(Tool tool, ref Vector3 point)
		{
			if (!(tool is ToolRemovePanel removePanel)) return false;

			// Cleared first, so it stays null when no panel is hit or any lookup fails.
			removePanel.CurrentPoly = null;

			if (point != null)
			{
				if (!(tool.CurrentViewMap is ViewMapGeo viewMap)) return false;

				var ray = viewMap.GetViewRay(point);
				if (ray == null) return false;

				foreach (var pair in removePanel.Panels)
				{
					foreach (var panel in pair.Value)
					{
						var plane = panel.GetPolygonPlane();
						if (plane == null) continue;

						var result = plane.Intersection(ray);
						if (result.IsIntersecting && result.Intersection3 != null)
						{
							// The two true flags are passed to IsPointInside for the hit point on
							// the plane.
							if (panel.IsPointInside(result.Intersection3, true, true))
							{
								removePanel.CurrentPoly = panel;
								break;
							}
						}
						else
						{
							// For a ray that misses the plane, a plane normal to the ray through
							// the panel is cut with the panel plane, and the cursor point is
							// projected onto that line.
							var projectPlane = new Plane(ray.direction, plane.GetPointInPlane());
							result = projectPlane.Intersection(plane);

							if (result.IsIntersecting && result.IntersectionLine != null)
							{
								var intersection = result.IntersectionLine.Project(point);
								if (intersection != null && panel.IsPointInside(intersection, true, true))
								{
									removePanel.CurrentPoly = panel;
									break;
								}
							}
						}
					}

					// Stops the outer loop too, so the first hit wins over later groups.
					if (removePanel.CurrentPoly != null) break;
				}
			}

			// The point is never altered, so the tool keeps the unconstrained position.
			return false;
		}
		#endregion
	}
}
