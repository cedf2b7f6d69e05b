/*
 * Mirrors the mirrorable objects of a building across a line that the user picks with two points.
 * When the foil is an AEC foil, the constructor takes the building of the foil's story, collects
 * the objects to mirror and builds an outline contour. TransferPoint waits until a contour exists
 * and two points are picked. It then derives the mirror axis from the two points and hands all
 * collected objects to the document in one mirror call. 2D view managers are switched off during
 * that call.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyUtil;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    public class MirrorBuildingTool : ToolTwoPoints
    {
        private readonly BaseObjectCollList baseObjects = new BaseObjectCollList();

        private BBuilding currentBuilding;

        private Poly3List contour;
        private Vector3 refPoint;
        private Line3 line;
        private Vector3 lineMidPoint;

        public MirrorBuildingTool(
            IViewMap viewMap,
            Document doc,
            BFoil foil,
            string undoText,
            Cursor cursor,
            ExclusiveMode exclusiveMode,
            bool withReferencePoint)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // The exclusive mode passed in is replaced here by OnlyOneGlobal.
            base.exclusivityMode = ExclusiveMode.OnlyOneGlobal;

            startViewMap = viewMap;

            // For any other foil no building, objects or contour are set up, so TransferPoint
            // keeps returning Repeat and the cursor stays the one given to the base.
            if (this.foil is BFoilAEC BFoilAEC)
            {
                currentBuilding = BFoilAEC.Story.Building;
                CollectObjects();
                // Must run after CollectObjects, because the fallback contour is built from the
                // collected objects.
                InitToolManager();
                this.cursor = new CursorStandard(this, CursorStandard.CursorType.Mirror);
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            // Without a contour (no story outlines and no 2D view manager at construction), no
            // point ever completes the tool.
            if (contour is null)
            {
                return Result.Repeat;
            }

            // The first click only fixes StartPoint; the axis needs a second point.
            if (Count <= 1)
            {
                return Result.Repeat;
            }

            // The axis passes through the midpoint of the picked segment, and the segment's
            // normalized 2D direction, after Perpendicular, is sent as the reference vector. Picks
            // at (0,0) and (4,2) give the midpoint (2,1) and the direction (0.894, 0.447) before
            // Perpendicular.
            line = new Line3(StartPoint, currentPoint);
            lineMidPoint = line.p1.MidPoint(line.p2);

            Vector2 lineNormal = new Vector2(line.p2 - line.p1).Normalized();
            lineNormal.Perpendicular();
            refPoint = new Vector3(lineNormal);

            MirrorObjects();

            return Result.Standard;
        }

        public override void SetStatusbarText()
        {
            // The prompt is set only while the mirror line is still incomplete.
            if (Count < 2)
            {
                Application.StatusbarText = ResourceHelper.GetString("strMirrorBuilding");
            }
        }

        private void InitToolManager()
        {
            var poly2List = new Poly2List();

            for (int i = 0; i < currentBuilding.Stories.Count; i++)
            {
                Poly2List contoursList = currentBuilding.Stories[i].GetOutlineContours();
                if (contoursList != null && contoursList.Count > 0)
                {
                    poly2List.AddRange(contoursList);
                }
            }

            // The outlines of all stories are merged into one convex hull, so notches or inner
            // courtyards do not appear in the contour.
            if (poly2List.Count > 0)
            {
                contour = new Poly3List();
                contour.Add(new Poly3(poly2List.ConvexHull(), 0));
            }
            else
            {
                // Calculate contours of the building geometries

                if (startViewMap.ViewMan is ViewMan2D viewMan2d)
                {
                    // Reached only when the start view uses a 2D view manager; otherwise contour
                    // stays null. Each constructional element adds its own 2D polygon, so this
                    // contour is a list, not one hull.
                    contour = new Poly3List();

                    foreach (IBaseObject io in baseObjects)
                    {
                        // Objects that are not constructional elements add nothing to the contour.
                        var element = (BaseObject)io as BConstructionalElement;
                        if (element != null)
                        {
                            contour.Add(new Poly3(element.GetPoly2D(viewMan2d)));
                        }
                    }
                } // if
            }
        }

        private void MirrorObjects()
        {
            // The finally block re-enables the 2D view managers even if mirroring throws, but only
            // when this call reported that it disabled them.
            bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.TwoDim);
            try
            {
                document.MirrorObjects(baseObjects, lineMidPoint, refPoint, true);
            }
            finally
            {
                if (disabled)
                {
                    document.EnableAllViewMans(true);
                }
            }

            // Views are refreshed once, after the whole batch.
            this.UpdateAllViews(ViewUpdateReason.Update);
        }

        private void CollectObjects()
        {
            // Cleared first so that a repeated call does not add objects twice.
            baseObjects.Clear();

            foreach (BStory story in currentBuilding.Stories)
            {
                foreach (IBaseObject foilObject in story.Foils.BaseObjectList)
                {
                    var foil = (BFoil)foilObject;
                    foreach (var baseObject in foil.BaseObjectList)
                    {
                        var bo = (BaseObject)baseObject;

                        // An object is taken only when it can be mirrored and its mutation parent
                        // is missing or cannot be mirrored. An object whose parent can be mirrored
                        // is left out.
                        if (bo.IsMutableBy(Modifications.Mirrored))
                        {
                            var parent = bo.GetMutationParent(Modifications.Mirrored);
                            if (parent is null || !parent.IsMutableBy(Modifications.Mirrored))
                            {
                                baseObjects.Add(bo);
                            }
                        }
                    }
                }
            }
        }
    } // class MirrorBuildingTool
} // namespace
