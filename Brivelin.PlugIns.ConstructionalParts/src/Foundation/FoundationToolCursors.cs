/*
 * Cursors for the circle, polygon and rectangle foundation tools that lift the 3D preview to the
 * current story. Each one adds the current story's height to the pointer's z before passing it on
 * to its base cursor. When no building or story is current, they add nothing.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    internal class FoundationCircleCursor : CursorCircle
    {
        public FoundationCircleCursor(Tool Tool) : base(Tool)
        {
        }

        /// <summary>
        /// The passed point is changed in place, so the caller's vector also carries the raised z.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var t = Tool as FoundationToolCircle;
            if (t != null)
            {
                var env = AECManager.GetEnvironment(t.Document);
                if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
                {
                    point.z += env.CurrentBuilding.CurrentStory.Height;
                }
            }

            base.Draw3D(viewMap, point);
        }
    }

    internal class FoundationPolygonCursor : CursorPolygon
    {
        public FoundationPolygonCursor(Tool tool) : base(tool)
        {
        }

        public FoundationPolygonCursor(Tool tool, bool show3D) : base(tool, show3D)
        {
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var t = Tool as FoundationToolPolygon;
            if (t != null)
            {
                var env = AECManager.GetEnvironment(t.Document);
                if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
                {
                    point.z += env.CurrentBuilding.CurrentStory.Height;

                    // Once the tool holds points, every polygon vertex is moved to the raised
                    // pointer height, so the preview lies flat at one level.
                    if (t.Count > 0)
                    {
                        foreach (Vector3 p in t.Poly.Points)
                        {
                            p.z = point.z;
                        }
                    }
                }
            }

            base.Draw3D(viewMap, point);
        }
    }

    internal class FoundationRectangleCursor : CursorRectangle
    {
        public FoundationRectangleCursor(Tool tool, bool show3D) : base(tool, show3D)
        {
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // A copy is raised here, so the caller's point stays unchanged, unlike in the circle
            // and polygon cursors.
            var p = new Vector3(point);

            var t = Tool as FoundationToolRectangle;
            if (t != null)
            {
                var env = AECManager.GetEnvironment(t.Document);
                if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
                {
                    p.z += env.CurrentBuilding.CurrentStory.Height;
                }
            }

            base.Draw3D(viewMap, p);
        }

        /// <summary>
        /// After the base restriction, every vertex is set to the story's Level plus Height, the
        /// same top-of-story height used by the strip preview.
        /// </summary>
        protected override void RestrictPoly(Poly3 poly, Tool theTool)
        {
            var env = AECManager.GetEnvironment(theTool.Document);

            base.RestrictPoly(poly, theTool);

            if (env.CurrentBuilding != null && env.CurrentBuilding.CurrentStory != null)
            {
                foreach (Vector3 t in poly.Points)
                {
                    t.z = ((AECModelNode) env.CurrentBuilding.CurrentStory).Level +
                          env.CurrentBuilding.CurrentStory.Height;
                }
            }
        }
    }
}
