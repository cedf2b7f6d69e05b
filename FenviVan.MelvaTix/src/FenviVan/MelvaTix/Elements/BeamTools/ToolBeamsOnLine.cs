/*
 * Selects every beam crossed by a line the user draws with two clicks, as a nested tool pushed by
 * ToolBeamSelect. The first click clears selectedObj, fixes the line start and adds any beam under
 * the point. Mouse moves then track the line end, which ModifyCursorOnReplace draws. The second
 * click fixes the end, adds the beam under it and every beam GetBeamsOnLine finds, then leaves so
 * the parent can merge selectedObj. Each beam found gets its hit point written to Bough.Tag.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.Elements.Beams;
using Application = Brivelin.CyCore.Application;
using Cursors = Brivelin.CyCore.Cursors;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    internal class ToolBeamsOnLine : ToolNestable
    {
        #region Fields
        /// <summary>
        /// Set only by Return; the second click clears it before leaving.
        /// </summary>
        public bool isDone;
        /// <summary>
        /// The line being drawn: p1 comes from the first click, p2 from the mouse or the second
        /// click.
        /// </summary>
        Line3 ToolLine = new Line3();

        public BaseObjectCollList selectedObj = new BaseObjectCollList();
        /// <summary>
        /// Fallback prefix; ToolBeamSelect's over-line menu overwrites it when pushing this tool.
        /// </summary>
        public string statusText = "No ToolBeamsOnLine-Status!";

        #endregion

        #region Constructor
        public ToolBeamsOnLine(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor)
            : base(doc, foil, undoText, cursor, null)
        {
            try
            {
                flags = ToolFlags.ContinousUsage;
                // A cursor passed in is reused and gains the line and cross flags in place, so the
                // flags are set on the caller's own cursor object; a cursor of another type makes
                // the cast throw.
                if (cursor == null)
                {
                    CursorBeamSelect cur = new CursorBeamSelect(this);
                    cur.cursorFlags = FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxed |
                                                             FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxArrow |
                                                             FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.line |
                                                             FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.cross;
                    this.cursor = cur;
                }
                else
                {
                    ((CursorBeamSelect)cursor).cursorFlags |= FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.line |
                                                              FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.cross;
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, and construction goes on with whatever state was
                // reached.
                Logging.Log(this, ex.StackTrace, LoggingType.Debug);
            }
        }
        #endregion

        #region Methodes
        /// <summary>
        /// Returns the beams crossed by bl, with each hit point stored in Bough.Tag; any exception
        /// yields an empty list.
        /// </summary>
        internal BaseObjectCollList GetBeamsOnLine(Line3 bl)
        {
            try
            {
                BaseObjectCollList bocl = new BaseObjectCollList();
                if (this.CurrentViewMap is ViewMap2D)
                {
                    Matrix34 toWorld = null;
                    Vector3 dim = null;

                    Ray ray = (CurrentViewMap as ViewMapGeo).GetViewRay(bl.p1);
                    // The cross product is normal to both the line and the view direction, so the
                    // plane contains the drawn line and extends along the view. A beam axis
                    // crossing this plane is seen crossing the line on screen.
                    Vector3 normal = Vector3.CrossProduct(Vector3.Normalize(bl.p2 - bl.p1), ray.direction);
                    PlanePN plSelName = new PlanePN(bl.p1, normal);

                    // In a 2D map whose view is neither a top view nor a section, no beam is
                    // tested and the list stays empty.
                    if (this.CurrentViewMap.ViewMan is ViewManTopView)
                    {
                        foreach (BaseObject infolderObj in foil.BaseObjectList)
                        {
                            AECNcNodeElement beam1 = infolderObj as AECNcNodeElement;
                            if (beam1 != null)
                            {
                                // Only beams that can report a box frame take part; the frame's x
                                // axis, with length dim.x, is tested against the plane.
                                if (beam1.GetBoxParameter(out toWorld, out dim))
                                {
                                    RayXYZ xRay = RayXYZ.GetXAxis(toWorld, dim.x);
                                    double dbLambda = xRay.GetLambdaInterSection(plSelName);
                                    Vector3 viewPoint = xRay.Org + (xRay.Dir * dbLambda);
                                    // The hit must lie strictly after the axis start, before its
                                    // end (the parameter runs from 0 to 1 along the axis), and on
                                    // the drawn segment itself, not its extension.
                                    if (dbLambda > 1e-05 && dbLambda < 1.0 &&
                                        bl.OnLineSegment(viewPoint))
                                    {
                                        beam1.Bough.Tag = viewPoint;
                                        bocl.Add(beam1);
                                    }
                                }
                            }
                        }
                    }
                    else if (this.CurrentViewMap.ViewMan is ViewManSection)
                    {
                        // In section views the beam itself decides whether the line pierces it and
                        // writes the cut point into cvpoint.
                        Vector3 cvpoint = new Vector3(); // cut view point
                        foreach (BaseObject infolderObj in foil.BaseObjectList)
                        {
                            AECNcNodeElement beam1 = infolderObj as AECNcNodeElement;
                            if (beam1 != null && beam1.IsPiercing(bl, ref cvpoint))
                            {
                                // A new vector is stored because cvpoint is reused for every beam.
                                beam1.Bough.Tag = new Vector3(cvpoint);
                                bocl.Add(beam1);
                            }
                        }
                    }
                }
                else
                {
                    // Maps that are not 2D use the same piercing test as section views.
                    Vector3 cvpoint = new Vector3(); // cut view point
                    foreach (BaseObject infolderObj in foil.BaseObjectList)
                    {
                        AECNcNodeElement beam1 = infolderObj as AECNcNodeElement;
                        if (beam1 != null && beam1.IsPiercing(bl, ref cvpoint))
                        {
                            beam1.Bough.Tag = new Vector3(cvpoint);
                            bocl.Add(beam1);
                        }
                    }
                }
                return bocl;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Debug);
                return new BaseObjectCollList();
            }
        }

        /// <summary>
        /// Each cursor refresh replaces the cursor's lines with the current ToolLine, so the drawn
        /// line follows the mouse.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            CursorBeamSelect ccur = Cursor as CursorBeamSelect;
            if (ccur == null)
                return;
            ccur.ClearLines();
            ccur.AddLine(this.ToolLine);
        }

        /// <summary>
        /// called from ViewMap on KeyDown event
        /// </summary>
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Return leaves with whatever was picked so far, even after only the first click.
            if (e.KeyCode == Keys.Return)
            {
                this.isDone = true;
                return LeaveObject();
            }

            return base.OnKeyDown(sender, e, viewMap);
        }

        /// <summary>
        /// called from ViewMap on MouseMove event
        /// </summary>
        public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            // Updated on every move, including before the first click, when p1 is not yet set.
            this.ToolLine.p2 = GetPoint(0);
            return base.OnMouseMove(sender, e, viewMap);
        }

        /// <summary>
        /// called from ViewMap on MouseUp event
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            // Both line ends use GetPoint with this delta, while snapping uses the raw clicked
            // point.
            double delta = 0.005;
            if (Step == 0)
            {
                // A new line starts with an empty selection.
                selectedObj.Clear();
                Step++;
                this.ToolLine.p1 = GetPoint(delta);
                AECNcNodeElement beam = SnapBeamComponents(point);
                if (beam != null)
                {
                    beam.Bough.Tag = new Vector3(point);
                    selectedObj.Add(beam);
                }
                return Result.Continue;
            }

            // end of second point
            this.isDone = false;
            this.ToolLine.p2 = GetPoint(delta);

            AECNcNodeElement beam2 = SnapBeamComponents(point);
            if (beam2 != null)
            {
                beam2.Bough.Tag = new Vector3(point);
                selectedObj.Add(beam2);
            }

            // process result line selection
            foreach (BaseObject selObj in GetBeamsOnLine(new Line3(this.ToolLine.p1, this.ToolLine.p2)))
            {
                if (!this.selectedObj.Contains(selObj))
                {
                    this.selectedObj.Add(selObj);
                }
            }
            // Without a CursorBeamSelect the tool returns Continue and stays active instead of
            // leaving.
            CursorBeamSelect ccur = Cursor as CursorBeamSelect;
            if (ccur == null)
                return Result.Continue;
            ccur.ClearLines();

            // Leaving hands selectedObj to the parent, which reads it in its OnDataReceived.
            return LeaveObject();
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);
            Document.ToolStack.Pop(Result.Cancel);
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            // The start prompt shows before the first click and the end prompt after it.
            if (Step == 0)
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") +
                                            ResourceHelper.GetString("statusToolBeamsOnLineStart");
            else if (Step > 0)
                Application.StatusbarText = statusText + ResourceHelper.GetString("statusSeparator") +
                                            ResourceHelper.GetString("statusToolBeamsOnLineEnd");
        }
        #endregion
    }
}
