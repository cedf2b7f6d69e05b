/*
 * Trims or extends two picked 2D lines so that they meet at their common intersection. The first
 * line is taken from the constructor or from a chooser tool, and a second chooser supplies the
 * second line. Once both are known, InitCursor installs a preview cursor and UpdatePreview works
 * out which segments would be added or removed, storing the intersection and a trim state. Moving
 * the pointer across the second line flips orientNeg, which decides which side gets cut.
 * TransferObject and TransferPoint then call TrimLines, which edits both lines in world
 * coordinates inside one undo entry.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Menus;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Commands;
using Brivelin.CyCore.Tools;
using Brivelin.CyGui.Properties;
using Brivelin.CyUtil;
using Brivelin.CyCore.Generics;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
    /// <summary>
    /// Trims or extends two lines to their intersection.
    /// </summary>
    public class ToolTrimTwoLines : Brivelin.CyCore.Tools.Tool
    {
        /// <summary>
        /// Types accepted for the first line. InitCursor compares them with an exact type match, so
        /// a derived type does not count.
        /// </summary>
        public static Type[] SupportedObjectTypes =
            new Type[] { typeof(BaseLine) };

        /// <summary>
        /// Types accepted for the second line. They also restrict what each pushed ToolChooseObject
        /// can detect.
        /// </summary>
        public static Type[] SupportedTargetTypes =
            new Type[] { typeof(BaseLine) };

        /// <summary>
        /// First line picked, and the one trimmed relative to backObject. Intersection lambda A
        /// refers to this line.
        /// </summary>
        private BaseObject foreObject;
        /// <summary>
        /// Second line picked. Intersection lambda B refers to it, and its view-space form is kept
        /// in line2.
        /// </summary>
        private BaseObject backObject;
        private ViewMan2D viewMan2D;
        /// <summary>
        /// Second line in view-manager coordinates, rebuilt by each UpdatePreview. TransferPoint
        /// treats null as "not ready".
        /// </summary>
        private Line2 line2;
        /// <summary>
        /// True when the pointer is on the left side of line2. This flag picks which half of an
        /// inside-hit line is cut off.
        /// </summary>
        private bool orientNeg;
        private TrimResultState trimResult;
        /// <summary>
        /// Holds the single intersection from the latest UpdatePreview. TrimLines does nothing
        /// while it is empty.
        /// </summary>
        private readonly List<IntersectionResult> intersections = new List<IntersectionResult>(2);

        public ToolTrimTwoLines(
            Document doc, 
            BFoil foil, 
            BaseObject sourceObject)
            : base(doc, foil, null, null, ExclusiveMode.ToolOnly) 
        {
            // The tool is limited to the view it started in, because every coordinate conversion
            // goes through that view's 2D view manager.
            this.restrictToWorkingPlane = false;
            this.restrictToStartViewMap = true;

            this.viewMan2D = this.startViewMap.ViewMan as ViewMan2D;
            if (this.viewMan2D == null)
            {
                // Coordinates are converted with ViewMan2D, so only 2D views can be used.
                throw new BaseNotSupportedException("The trim lines tool only supports 2D-views.");
            }

            // A preselected object becomes the first line, and OnActivate then asks only for the
            // second.
            if (sourceObject != null)
            {
                this.foreObject = sourceObject;
            }
        }

        /// <summary>
        /// Cleared on the first activation, so the chooser tool is pushed only once even if the
        /// tool is activated again.
        /// </summary>
        private bool initialized = true;

        public override void OnActivate()
        {
            base.OnActivate();

            // Rebinds to the active view when it is 2D, so later conversions use the view the user
            // is working in.
            ViewMan2D activeViewMan2D = Application.ActiveViewMap.ViewMan as ViewMan2D;
            if (activeViewMan2D != null)
            {
                this.startViewMap = Application.ActiveViewMap;
                this.currentViewMap = this.startViewMap;
                this.viewMan2D = activeViewMan2D;
            }

            if (this.initialized)
            {
                this.initialized = false;
                // Only asks for the second line when the first was supplied up front.
                if (this.foreObject != null && this.backObject == null)
                {
                    ToolChooseObject toolSelectObject = new ToolChooseObject(this.document, this.foil, string.Empty);
                    foreach (Type t in SupportedTargetTypes)
                    {
                        toolSelectObject.DetectionArgs.IncludeTypes.Add(t);
                    }
                    this.document.ToolStack.Push(toolSelectObject, false);
                }
            }
        }

        public override void OnDataReceived(Brivelin.CyCore.Tools.Tool.Result result)
        {
            // Uses the tool's resultingObject rather than the passed result. A null or
            // non-BaseObject result only reaches the base call.
            BaseObject o = this.resultingObject as BaseObject;
            if (o != null)
            {
                // The first result fills foreObject and pushes a second chooser. The second result
                // fills backObject and starts the preview.
                if (this.foreObject == null)
                {
                    this.foreObject = o;

                    ToolChooseObject toolSelectObject = new ToolChooseObject(this.document, this.foil, string.Empty);
                    foreach (Type t in SupportedTargetTypes)
                    {
                        toolSelectObject.DetectionArgs.IncludeTypes.Add(t);
                    }
                    this.document.ToolStack.Push(toolSelectObject, true);
                }
                else if (this.backObject == null)
                {
                    this.backObject = o;

                    // InitCursor throws if either object is not an exact supported type.
                    InitCursor();

                    this.UpdateAllViews(ViewUpdateReason.SettingChanged);
                }
            }

            base.OnDataReceived(result);
        }

        protected override Result TransferPoint(Vector3 point)
        {
            this.UpdateAllViews(ViewUpdateReason.PointTransfered);

            this.currentPoint = point;

            CursorTrimTwoLines c = this.cursor as CursorTrimTwoLines;
            if (c == null)
            {
                return Result.Cancelled;
            }

            // Trimming needs both lines, a preview that built line2, and an actual intersection.
            if (this.foreObject == null ||
                this.backObject == null ||
                this.line2 == null ||
                this.trimResult == TrimResultState.NoIntersection)
            {
                return Result.Cancelled;   
            }

            this.TrimLines();
            return Result.Success;
        }

        public override Result TransferObject()
        {
            // For a clip, the user still has to click to choose the side to keep, so the tool
            // continues.
            if (this.trimResult == TrimResultState.Clipping ||
                this.trimResult == TrimResultState.ClipAndExtend)
            {
                return Result.Continue;
            }

            // A pure extension has only one outcome, so it is applied at once without a click.
            if (this.trimResult == TrimResultState.Extension)
            {
                this.TrimLines();
                return Result.Success;
            }

            if (this.trimResult == TrimResultState.NothingToDo)
            {
                return Result.Success;
            }

            return base.TransferObject();
        }

        /// <summary>
        /// Recomputes the intersection in view coordinates and fills the cursor's add and delete
        /// segment lists. It also sets trimResult. It must run before TrimLines, which reuses the
        /// stored intersection and line2.
        /// </summary>
        private void UpdatePreview()
        {
            CursorTrimTwoLines c = this.cursor as CursorTrimTwoLines;
            if (c == null)
            {
                return;
            }

            c.SegmentsToAdd.Clear();
            c.SegmentsToDel.Clear();
            this.intersections.Clear();

            BaseLine back = this.backObject as BaseLine;
            if (back == null)
            {
                return;
            }

            Vector3 backStart = this.viewMan2D.WCtoViewManC(back.StartPoint);
            Vector3 backEnd = this.viewMan2D.WCtoViewManC(back.EndPoint);
            this.line2 = new Line2(backStart.x, backStart.y, backEnd.x, backEnd.y);

            BaseLine fore = this.foreObject as BaseLine;
            if (fore == null)
            {
                return;
            }

            Line2 foreLine = new Line2(new Vector2(this.viewMan2D.WCtoViewManC(fore.StartPoint)),
                                       new Vector2(this.viewMan2D.WCtoViewManC(fore.EndPoint)));
            IntersectionResult result = foreLine.Intersection(this.line2);
            this.intersections.Add(result);

            // A lambda outside 0..1 means the intersection lies beyond that line's ends, so the
            // line needs extending. Inside means it needs clipping.
            bool foreOutside = result.LambdaA < 0d || result.LambdaA > 1d;
            bool backOutside = result.LambdaB < 0d || result.LambdaB > 1d;
            bool foreInside = result.LambdaA >= 0d && result.LambdaA <= 1d;
            bool backInside = result.LambdaB >= 0d && result.LambdaB <= 1d;

            if (!result.IsIntersecting)
            {
                this.trimResult = TrimResultState.NoIntersection;
            }
            else
            {
                // The intersection counts as an endpoint only if the lambda is near 0 or 1 and the
                // matching endpoint is near the intersection point.
                bool foreAtEnd =
                    (Brivelin.CyMath.Util.NearEqual(result.LambdaA, 0d) && foreLine.p1.NearEqual(result.Intersection2)) ||
                    (Brivelin.CyMath.Util.NearEqual(result.LambdaA, 1d) && foreLine.p2.NearEqual(result.Intersection2));
                bool backAtEnd =
                    (Brivelin.CyMath.Util.NearEqual(result.LambdaB, 0d) && this.line2.p1.NearEqual(result.Intersection2)) ||
                    (Brivelin.CyMath.Util.NearEqual(result.LambdaB, 1d) && this.line2.p2.NearEqual(result.Intersection2));

                // Lines already meeting at their ends leave nothing to change. The early return
                // leaves both preview lists empty.
                if (foreAtEnd && backAtEnd)
                {
                    this.trimResult = TrimResultState.NothingToDo;
                    return;
                }

                // Example: fore (0,0)-(1,0) and back (2,-1)-(2,1) meet at (2,0). LambdaA is past 1
                // and LambdaB is inside, so the state is ClipAndExtend.
                if (foreOutside && backOutside)
                {
                    this.trimResult = TrimResultState.Extension;
                }
                else if (foreInside && backInside)
                {
                    this.trimResult = TrimResultState.Clipping;
                }
                else
                {
                    this.trimResult = TrimResultState.ClipAndExtend;
                }
            }

            if (foreOutside)      // should be extended
            {
                // A lambda below 0 lies before the start point, so the added segment joins the
                // intersection to p1. Otherwise it joins p2 to the intersection.
                if (result.LambdaA < 0d)
                {
                    c.SegmentsToAdd.Add(new Line2(result.Intersection2, foreLine.p1));
                }
                else
                {
                    c.SegmentsToAdd.Add(new Line2(foreLine.p2, result.Intersection2));
                }
            }

            if (backOutside)      // should be extended
            {
                if (result.LambdaB < 0d)
                {
                    c.SegmentsToAdd.Add(new Line2(result.Intersection2, this.line2.p1));
                }
                else
                {
                    c.SegmentsToAdd.Add(new Line2(this.line2.p2, result.Intersection2));
                }
            }

            if (foreInside)      // should be clipped
            {
                // When the start point's side of line2 equals orientNeg, the start-to-intersection
                // part is deleted. Otherwise the intersection-to-end part is deleted.
                bool left = this.line2.OnLeftSide(foreLine.p1);
                if ((left && this.orientNeg) || (!left && !this.orientNeg))
                {
                    c.SegmentsToDel.Add(new Line2(foreLine.p1, result.Intersection2));
                }
                else
                {
                    c.SegmentsToDel.Add(new Line2(result.Intersection2, foreLine.p2));
                }
            }

            if (backInside)      // should be clipped
            {
                // Same side rule for the second line, tested against the first line but compared
                // with the same orientNeg flag.
                bool left = foreLine.OnLeftSide(this.line2.p1);
                if ((left && this.orientNeg) || (!left && !this.orientNeg))
                {
                    c.SegmentsToDel.Add(new Line2(this.line2.p1, result.Intersection2));
                }
                else
                {
                    c.SegmentsToDel.Add(new Line2(result.Intersection2, this.line2.p2));
                }
            }
        }

        /// <summary>
        /// Applies the stored intersection to the real objects with the same extend and clip rules
        /// as UpdatePreview, so the result matches the preview.
        /// </summary>
        private void TrimLines()
        {
            if (this.intersections.Count == 0)
            {
                return;
            }

            // View managers are put into preview-only mode during the edit. The finally block
            // re-enables them only if this call disabled them.
            bool enabled = this.document.DisableAllViewMans(
                ViewManEnableToggleFlags.All |
                ViewManEnableToggleFlags.PreviewModeOnly);

            try
            {
                BaseLine fore = this.foreObject as BaseLine;     // Former front object.
                BaseLine back = this.backObject as BaseLine;      // Former back object.

                if (fore != null && back != null && this.intersections.Count >= 1)
                {
                    // The first line is rebuilt from its current points for the side tests, while
                    // line2 comes from the last preview.
                    Line2 line2b = new Line2(new Vector2(this.viewMan2D.WCtoViewManC(fore.StartPoint)),
                                             new Vector2(this.viewMan2D.WCtoViewManC(fore.EndPoint)));

                    // Both lines are added to the undo entry before they change, so one undo
                    // restores both.
                    this.document.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.MeModifiedText,
                        ResourceHelper.GetString("strToolTrimLinesUndo"), null, false);
                    this.document.DocUndoManager.AddElement(fore);
                    this.document.DocUndoManager.AddElement(back);

                    // The lines are taken out of the view managers while their points change and
                    // reinserted afterwards.
                    this.document.ViewManRemove(fore, false);
                    this.document.ViewManRemove(back, false);

                    IntersectionResult result = this.intersections[0];
                    // The intersection was computed in view coordinates and is converted back to
                    // world coordinates before being written.
                    Vector3 p = this.viewMan2D.ViewManCtoWC(result.Intersection2);

                    if (result.LambdaA < 0 || result.LambdaA > 1)      // should be extended
                    {
                        if (result.LambdaA < 0)
                        {
                            // A lambda below 0 moves the start point out to the intersection.
                            // Above 1 moves the end point.
                            fore.StartPoint.CopyValuesFrom(p);
                        }
                        else
                        {
                            fore.EndPoint.CopyValuesFrom(p);
                        }
                    }

                    if (result.LambdaB < 0 || result.LambdaB > 1)      // should be extended
                    {
                        if (result.LambdaB < 0)
                        {
                            back.StartPoint.CopyValuesFrom(p);
                        }
                        else
                        {
                            back.EndPoint.CopyValuesFrom(p);
                        }
                    }

                    if (result.LambdaA >= 0 && result.LambdaA <= 1)      // should be clipped
                    {
                        bool left = this.line2.OnLeftSide(line2b.p1);
                        // Same test as the preview: the endpoint on the pointer's side is moved
                        // onto the intersection, which drops that part.
                        if ((left && this.orientNeg) || (!left && !this.orientNeg))
                        {
                            fore.StartPoint.CopyValuesFrom(p);
                        }
                        else
                        {
                            fore.EndPoint.CopyValuesFrom(p);
                        }
                    }

                    if (result.LambdaB >= 0 && result.LambdaB <= 1)      // should be clipped
                    {
                        bool left = line2b.OnLeftSide(this.line2.p1);
                        if ((left && this.orientNeg) || (!left && !this.orientNeg))
                        {
                            back.StartPoint.CopyValuesFrom(p);
                        }
                        else
                        {
                            back.EndPoint.CopyValuesFrom(p);
                        }
                    }

                    this.document.ViewManInsert(back, false);
                    this.document.ViewManInsert(fore, false);

                    this.document.DocUndoManager.CloseEntry();
                }
            }
            finally
            {
                if (enabled)
                {
                    this.document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Validates both picked objects before creating the preview cursor, then builds the first
        /// preview.
        /// </summary>
        private void InitCursor()
        {
            Type objT = this.foreObject.GetType();
            Type tarT = this.backObject.GetType();
            Boolean objectSupported = false;
            Boolean targetSupported = false;

            foreach (Type t in SupportedObjectTypes)
            {
                if (objT == t)
                {
                    objectSupported = true;
                    break;
                }
            }

            foreach (Type t in SupportedTargetTypes)
            {
                if (tarT == t)
                {
                    targetSupported = true;
                    break;
                }
            }

            if (objectSupported == false || targetSupported == false)
            {
                throw new BaseNotSupportedException("Selected object is not supported by the trim tool.");
            }

            this.cursor = new CursorTrimTwoLines(this);
            this.UpdatePreview();
        }

        /// <param name="viewMap">The viewMap of the view, where the cursor is moved into.</param>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            // Only pointer moves in the current view update the orientation.
            if (viewMap == this.currentViewMap)
            {
                if (this.line2 != null)
                {
                    Boolean oldOrient = this.orientNeg;
                    // The pointer is in world coordinates and is converted to view space before
                    // the side test against line2.
                    this.orientNeg = this.line2.OnLeftSide(new Vector2(this.viewMan2D.WCtoViewManC(this.currentPoint)));

                    // The preview is rebuilt only when the pointer crosses to the other side of
                    // line2.
                    if (this.orientNeg != oldOrient)
                    {
                        this.UpdatePreview();
                    }
                }
            }
        }

        public override void SetStatusbarText()
        {
            // Shows the prompt for the second trim step.
            Application.StatusbarText = ResourceHelper.GetString("strToolTrimStep2");
        }
    }
}
