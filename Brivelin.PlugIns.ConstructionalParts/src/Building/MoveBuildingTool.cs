/*
 * Moves a whole building horizontally. It moves every object on every story of the environment's
 * current building that can be moved or resized, plus the building object itself. When a reference
 * point is requested, the first accepted point becomes the start point; otherwise the start point
 * is the centre of the contour and is set at construction. After that, mouse moves recompute the
 * translation and show its X and Y in the options control. Each further point moves all collected
 * objects by that one translation. Offsets from the start point to the bottom corners of the first
 * contour's box are kept in toggleOffsets, and CalculateTranslation adds the current ToggleOffset.
 */
using System;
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
using AxisType = Brivelin.CyMath.AxisType;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    public class MoveBuildingTool : Tool
    {
        private readonly BaseObjectCollList baseObjects = new BaseObjectCollList();

        private readonly BBuilding currentBuilding;
        /// <summary>
        /// The rotation axis is fixed to +Z and the zero-angle direction to +Y; CalculateAngle
        /// measures around axis starting from baseAxis.
        /// </summary>
        private readonly Vector3 axis = new Vector3(0, 0, 1);
        private readonly Vector3 baseAxis = new Vector3(0, 1, 0);

        private Vector3 startPoint;
        private Poly3List contour;
        /// <summary>
        /// The reference is readonly but its values are overwritten by CalculateTranslation, so the
        /// object returned by Translation shows the latest translation.
        /// </summary>
        protected readonly Vector3 translation = new Vector3();

        public MoveBuildingTool(
            IViewMap viewMap,
            Document doc,
            BFoil foil,
            string undoText,
            Cursor cursor,
            ExclusiveMode exclusiveMode,
            bool withReferencePoint)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // The exclusive mode passed in is replaced by OnlyOneGlobal.
            base.exclusivityMode = ExclusiveMode.OnlyOneGlobal;

            base.startViewMap = viewMap;

            if (this.foil is BFoilAEC)
            {
                BEnvironment BEnvironment = AECManager.GetEnvironment(document);
                // The building comes from the document's environment, not from the foil passed in.
                currentBuilding = BEnvironment.CurrentBuilding;
                // CollectObjects must come before InitToolManager, whose fallback contour reads
                // the collected objects.
                CollectObjects();
                InitToolManager();
                // Without a reference point, the start point is preset here; otherwise startPoint
                // stays null until the first TransferPoint.
                if (!withReferencePoint && contour != null && contour.Count > 0)
                {
                    Poly2List poly2List = new Poly2List();
                    foreach (Poly3 p3i in contour)
                    {
                        poly2List.Add(new Poly2(p3i, AxisType.XY));
                    }
                    // Centre of the XY bounding box over all contours.
                    var midPoint = poly2List.GetBBox().GetCenter();

                    startPoint = new Vector3(midPoint);
                    lastTransferPoint = new Vector3(startPoint);

                    this.cursor = new CursorBaseObject(this, baseObjects, startPoint);
                    // Only the first contour's box is used, with every corner taken at min.z. For
                    // a box from (0,0,0) to (10,6,0) and start point (5,3,0), the offsets are
                    // (5,3,0), (-5,3,0), (-5,-3,0) and (5,-3,0).
                    var contourBox = new BBox3();
                    contourBox.AddBounds(contour[0].GetBBox());
                    var min = contourBox.min;
                    var max = contourBox.max;
                    toggleOffsets.Add(startPoint - new Vector3(min.x, min.y, min.z));
                    toggleOffsets.Add(startPoint - new Vector3(max.x, min.y, min.z));
                    toggleOffsets.Add(startPoint - new Vector3(max.x, max.y, min.z));
                    toggleOffsets.Add(startPoint - new Vector3(min.x, max.y, min.z));
                    optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
                }
                else
                {
                    // With a reference point requested, or with no contour, the plain move cursor
                    // is used and startPoint remains null.
                    this.cursor = new CursorStandard(this, CursorStandard.CursorType.Move);
                }
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            // Without a contour nothing is ever moved; every point only repeats.
            if (contour is null || contour.Count == 0)
            {
                return Result.Repeat;
            }

            // First accepted point in reference-point mode. It becomes the start point, the
            // offsets and options control are set up as in the constructor, and the cursor
            // switches to an object preview. Repeat then asks for the target point.
            if (startPoint == null)
            {
                startPoint = new Vector3(currentPoint);
                var contourBox = new BBox3();
                contourBox.AddBounds(contour[0].GetBBox());
                var min = contourBox.min;
                var max = contourBox.max;
                toggleOffsets.Add(startPoint - new Vector3(min.x, min.y, min.z));
                toggleOffsets.Add(startPoint - new Vector3(max.x, min.y, min.z));
                toggleOffsets.Add(startPoint - new Vector3(max.x, max.y, min.z));
                toggleOffsets.Add(startPoint - new Vector3(min.x, max.y, min.z));
                optionsControl = new ToolMoveBuildingOptionsControl(this, false, false, true);
                UpdateAllViews(ViewUpdateReason.Update);
                cursor = new CursorBaseObject(this, baseObjects, startPoint);
                UpdateAllViews(ViewUpdateReason.Cursor);
                return Result.Repeat;
            }
            else
            {
                // Later points move the objects by the translation measured from the start point,
                // not onto the clicked point.
                CalculateTranslation(currentPoint);
                MoveObjects();
                UpdateAllViews(ViewUpdateReason.Update);
                return Result.Standard;
            }
        }

        public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
        {
            var ret = base.OnMouseMove(sender, e, viewMap);

            // Before a start point exists, CalculateTranslation returns without change, so the
            // displayed DX and DY stay as they were.
            CalculateTranslation(currentPoint);

            if (optionsControl is ToolMoveBuildingOptionsControl toolMoveBuildingOptionsControl)
            {
                toolMoveBuildingOptionsControl.CurrentDX = translation.x;
                toolMoveBuildingOptionsControl.CurrentDY = translation.y;
            }

            return ret;
        }

        public override void SetStatusbarText()
        {
            if (startPoint == null)
            {
                Application.StatusbarText = ResourceHelper.GetString("strReferencePoint");
            }
        }

        public override Result Finish(bool aborted)
        {
            Result ret = base.Finish(aborted);

            // Objects are moved again only when the base finish ended with Standard.
            if (!aborted)
            {
                if (ret == Result.Standard)
                {
                    MoveObjects();
                }
            }

            // A finish that is not aborted returns Repeat whatever the base result, so the tool
            // stays active; an aborted finish passes the base result through.
            if (!aborted)
            {
                return Result.Repeat;
            }

            return ret;
        }

        public double CalculateAngle(Vector3 point)
        {
            // axis and baseAxis are readonly and set at construction, so only a missing start
            // point leads to 0 here.
            if (startPoint == null || axis == null || baseAxis == null)
            {
                return 0;
            }
    
            var dir = point - startPoint;
    
            // The component along the rotation axis is removed; with axis fixed to +Z, this zeroes
            // dir.z.
            if (axis.NearEqual(Vector3.unitX))
                dir.x = 0; // project point to yz plane
            else if (axis.NearEqual(Vector3.unitY))
                dir.y = 0; // project point to xz plane
            else if (axis.NearEqual(Vector3.unitZ))
                dir.z = 0; // project point to xy plane
    
            // A point on the start point, or straight above it, leaves a zero-length projection
            // and yields 0.
            if (dir.Normalize() < double.Epsilon)
            {
                return 0;
            }
    
            // calculate the normal of the rotation plane
            var normal = axis.CrossProduct(baseAxis);
    
            // calculate the angle between the axis and the direction-vector
            var angle = System.Math.Acos(baseAxis.DotProduct(dir));
    
            while (angle < 0)
                angle += (System.Math.PI * 2);
    
            while (angle > (System.Math.PI * 2))
                angle -= (System.Math.PI * 2);
    
            // A direction along baseAxis yields 0.
            if (angle < double.Epsilon)
            {
                return 0;
            }
    
            // calculate the angle between the axis and the direction-vector to angle > 180 degree
            if (normal.DotProduct(dir) < 0)
                angle = (System.Math.PI * 2) - angle;
            
            // normal is Z × Y = -X, so directions with positive x take the 2π minus acos branch.
            // dir (1,0,0) gives acos(0) = π/2 and then 3π/2, while (-1,0,0) stays π/2, so the
            // angle counts counterclockwise from +Y within [0, 2π).
            return angle;
        }

        /// <summary>
        /// Story outlines are merged into one convex hull. If there are none and the view manager
        /// is 2D, each constructional element adds its own 2D polygon instead; otherwise contour
        /// stays null.
        /// </summary>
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
                    contour = new Poly3List();

                    foreach (IBaseObject io in baseObjects)
                    {

                        var element = (BaseObject)io as BConstructionalElement;
                        if (element != null)
                        {
                            contour.Add(new Poly3(element.GetPoly2D(viewMan2d)));
                        }
                    }
                } // if
            }
        }

        private void MoveObjects()
        {
            // 2D view managers are off during the move and are turned back on in finally, but only
            // if this call turned them off.
            bool disabled = document.DisableAllViewMans(ViewManEnableToggleFlags.TwoDim);
            try
            {
                // Do not move with the transfer-point.
                // Use the translation-vector instead, to keep the toggle-offset

                var c = baseObjects.Count;
                // Each collected object, including the building, gets its own Vector3 built from
                // translation, so all of them shift by the same vector in one document call.
                var Coll = new Vector3List(c);
                for (int i = 0; i < c; i++)
                {
                    Coll.Add(new Vector3(translation));
                }
                document.MoveObjects(baseObjects, Coll, true);
            }
            finally
            {
                if (disabled)
                {
                    document.EnableAllViewMans(true);
                }
            }

            this.UpdateAllViews(ViewUpdateReason.Update);
        }

        private void CollectObjects()
        {
            baseObjects.Clear();

            foreach (BStory story in currentBuilding.Stories)
            {
                foreach (IBaseObject foilObject in story.Foils.BaseObjectList)
                {
                    var foil = (BFoil)foilObject;
                    foreach (var baseObject in foil.BaseObjectList)
                    {
                        var bo = (BaseObject)baseObject;
                        var o = bo as AECElement;
                        // AEC elements that are part of a tree are skipped; objects that are not
                        // AEC elements go on to the mutability check.
                        if (o is null || !o.IsPartOfTree)
                        {
                            try
                            {
                                // An object joins when it can be moved or resized, unless its
                                // mutation parent can be moved or resized too, in which case it is
                                // left out.
                                if (bo.IsMutableBy(Modifications.Move) || bo.IsMutableBy(Modifications.Size))
                                {
                                    var parent = bo.GetMutationParent(Modifications.Move | Modifications.Size);
                                    if (parent != null)
                                    {
                                        if (parent.IsMutableBy(Modifications.Move) || parent.IsMutableBy(Modifications.Size))
                                        {
                                            continue;
                                        }
                                    }

                                    baseObjects.Add(bo);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing check is logged and skips only that object; collection
                                // goes on.
                                Logging.Log(this, ex);
                            }
                        } // if
                    } // foreach
                } // foreach
            }
            // The building itself is added last, so MoveObjects shifts it together with its
            // contents.
            baseObjects.Add(currentBuilding);
        }

        private void CalculateTranslation(Vector3 point)
        {
            if (startPoint == null)
            {
                return;
            }

            // Start (5,3,0), point (15,3,2) and toggle offset (5,3,0) give (15,3,2), which becomes
            // (15,3,0) once z is cleared.
            translation.CopyValuesFrom(point - startPoint + ToggleOffset);
            translation.z = 0; // no vertical translation
        }

        public Vector3 Axis => axis;
        public Vector3 BaseAxis => baseAxis;
        /// <summary>
        /// StartPoint is null until a start point is set.
        /// </summary>
        public Vector3 StartPoint => startPoint;
        public Vector3 Translation => translation;
    } // class MoveBuildingTool
} // namespace
