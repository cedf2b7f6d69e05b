/*
 * Hit-tests the cursor against the holes known to a ToolRemoveAreaHole and stores the hole under
 * it as that tool's CurrentPoly. The test runs in 2D view coordinates, so it acts only when the
 * current view manager is a ViewMan2D. The point is never moved, and the constraint always returns
 * false.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    public class ToolConstraintAreaHole : ToolConstraint
    {
        #region ToolConstraint Members

        /// <summary>
        /// CurrentPoly is cleared first, so it stays null when no hole contains the point. Both the
        /// point and each polygon are converted to view coordinates before the inside test. The
        /// first matching polygon across all areas wins, and both loops stop there.
        /// </summary>
        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            ViewMan2D viewMan2D = tool.CurrentViewMap.ViewMan as ViewMan2D;
            ToolRemoveAreaHole toolRemoveAreaHole = tool as ToolRemoveAreaHole;
            if (toolRemoveAreaHole != null && viewMan2D != null)
            {
                toolRemoveAreaHole.CurrentPoly = null;
                Vector3 pt = viewMan2D.WCtoViewManC(point);
                foreach (KeyValuePair<Guid, CyMath.Collections.Poly3List> kvp in toolRemoveAreaHole.AreaHoles)
                {
                    foreach (Poly3 polygon in kvp.Value)
                    {
                        if (viewMan2D.WCtoViewManC(polygon).IsPointInside(pt))
                        {
                            toolRemoveAreaHole.CurrentPoly = polygon;
                            break;
                        }
                    }
                    if (toolRemoveAreaHole.CurrentPoly != null) break;
                }
            }
            return false;
        }

        #endregion
    }
}
