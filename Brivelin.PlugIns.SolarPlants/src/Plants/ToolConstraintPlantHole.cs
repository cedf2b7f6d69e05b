/*
 * Picks the user-drawn hole under the pointer while the remove-hole tool is active. It casts the
 * view ray through the pointer, tests it against the snapshot hole polygons the tool holds, and
 * stores the first hit in the tool's CurrentPoly. The point itself is never changed, so the
 * constraint acts only through that side effect on the tool.
 */
#region using

using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

#endregion

namespace Brivelin.PlugIns.SolarPlants.Plants
{
    /// <summary>
    /// ConstraintPlantHole
    /// </summary>
    /// <seealso cref="Brivelin.CyCore.Tools.ToolConstraint" />
	public class ToolConstraintPlantHole : ToolConstraint
	{
	    /// <summary>
	    /// Constrains the point.
	    /// </summary>
	    /// <param name="tool">The tool.</param>
	    /// <param name="point">The point.</param>
	    /// <returns>Always <c>false</c>.</returns>
		public override bool ConstrainPoint(Tool tool, ref Vector3 point)
		{
		    // Any other tool is left as it is.
		    if (!(tool is ToolRemovePlantHole toolRemovePlant))
		    {
		        return false;
		    }

		    // Reset first so that a miss clears the selection. The setter reacts to a change of
		    // reference, so each call that finds a polygon again also clears the tool's per-view
		    // polygons and rebuilds its cursor solid.
		    toolRemovePlant.CurrentPoly = null;
			if (point != null)
            {
                ViewMapGeo viewMapGeo = tool.CurrentViewMap as ViewMapGeo;
                if (viewMapGeo == null)
                {
                    return false;
                }

                Ray ray = viewMapGeo.GetViewRay(point);
                if (ray == null)
                {
                    return false;
                }

                if (toolRemovePlant.AreaHoles != null)
                {
                    // Ebene
                    foreach (var areaHole in toolRemovePlant.AreaHoles)
                    {
                        foreach (var item in areaHole.Value)
                        {
                            var plane = item.GetPolygonPlane();
                            // Abbruch bei ungültigem Polygon
                            if (plane == null)
                            {
                                continue;
                            }

                            var intersectRay = plane.Intersection(ray);
                            if (intersectRay.IsIntersecting && intersectRay.Intersection3 != null)
                            {
                                if (item.IsPointInside(intersectRay.Intersection3, true, true))
                                {
                                    toolRemovePlant.CurrentPoly = item;
                                    // This leaves only the inner loop; the check after it stops
                                    // the search over the other plants, so the first hit in
                                    // dictionary order wins.
                                    break;
                                }
                            }
                            else
                            {
                                // When the ray misses the polygon's plane, as when the plane is
                                // seen edge-on, a plane through the polygon with the ray direction
                                // as its normal is cut with the polygon plane. The pointer point
                                // is then projected onto that intersection line and tested against
                                // the polygon instead.
                                Plane planeView = new Plane(ray.direction, plane.GetPointInPlane());
                                var result = planeView.Intersection(plane);

                                if (result.IsIntersecting &&
                                    result.IntersectionLine != null)
                                {
                                    var vec1 = result.IntersectionLine.Project(point);
                                    if (vec1 != null &&
                                        item.IsPointInside(vec1, true, true))
                                    {
                                        toolRemovePlant.CurrentPoly = item;
                                        break;
                                    }
                                }
                            }
                        }

                        if (toolRemovePlant.CurrentPoly != null)
                        {
                            break;
                        }
                    }
                }
			}

			return false;
		}
	}
}
