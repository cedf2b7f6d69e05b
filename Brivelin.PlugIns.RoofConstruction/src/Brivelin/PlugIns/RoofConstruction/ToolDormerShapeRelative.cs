/*
 * Places a dormer at a point taken from a nested relative-point tool rather than from a direct
 * click. On its first activation the tool pushes a NestToolPointRelativeTo and listens to its
 * mouse moves, which pick the roof section under the pointer into mCurrentSection before the base
 * mouse handling runs. When a point is transferred, mIsDormerCreation is set and OnActivate runs
 * again, so the tool stack is popped with Cancel. The point is then turned into edge-local
 * coordinates, and a dormer is built, confirmed in a property dialog and inserted into the roof
 * and the document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Relative;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;

using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.RoofConstruction
{
    /// <summary>
    /// tool to insert a dormer relative to poundary line or walls
    /// </summary>
    public class ToolDormerShapeRelative : ToolDormerShapeOnePoint
    {
        //flags for the creation state and the first start of the relative point tool
        bool mIsDormerCreation = false;
        /// <summary>
        /// True until the nested relative-point tool has been pushed once; OnActivate clears it, so
        /// later activations never push a second one.
        /// </summary>
        bool mIsFirstRelToolInvoked = true;


        /// <summary>
        /// Construct a new ToolDormerShapeRelative with the same signatur as the base class
        /// </summary>
        ///<params>same as base class (ToolDormerShapeOnePoint)></params>
        public ToolDormerShapeRelative(Document doc, BFoil foil, string undoText, Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, eDormerTypes dormerType)
            : base(doc, foil, undoText, null, exclusiveMode, dormerType)
        {
            // The cursor argument is not passed on: the base receives null and the dormer cursor
            // bound to this tool is assigned here instead.
            this.cursor = new CursorDormer(this);
        }

        /// <summary>
        /// handle receiving the last tool state
        /// </summary>
        /// <param name="result">tool result</param>
        public override void OnDataReceived(Tool.Result result)
        {
            // Cleared on every result, so only Error or Cancel leaves the tool in the closing
            // state.
            mIsDormerCreation = false;
            if(result == Tool.Result.Error || result == Tool.Result.Cancel)
            {
                // With the flag set, the next OnActivate takes the else branch and pops the tool
                // stack with Cancel; the base handler is skipped for these two results.
                mIsDormerCreation = true;
                return;
            }
            base.OnDataReceived(result);
        }

        /// <summary>
        /// starts the relative point tool, or closes it once the dormer is being created
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            if (!mIsDormerCreation)
            {
                //start the relative point tool once, unless it is already the active tool
                if(this.Document.ToolStack.Peek().GetType() != typeof(NestToolPointRelativeTo) && mIsFirstRelToolInvoked)
                {
                    //display the point relativeTo
                    NestToolPointRelativeTo lToolPointRelativeToSec = new NestToolPointRelativeTo(this, Document, Foil, "Punkt relativ zu");
                    // Every mouse move inside the nested tool is forwarded to
                    // tool_ReceiveMouseMoveCoord, which re-picks the roof section.
                    lToolPointRelativeToSec.RelativeToolMouseMove += tool_ReceiveMouseMoveCoord;
                    lToolPointRelativeToSec.AllowToggle = false;
                    Document.ToolStack.Push(lToolPointRelativeToSec, true);

                    mIsFirstRelToolInvoked = false;
                }
            }
            else
            {
                // Closing path, reached from TransferPoint or after a cancelled or failed nested
                // tool: all views are repainted and then the top of the tool stack is popped with
                // Cancel.
                Document.UpdateAllViews(ViewUpdateReason.RePaint, currentViewMap);
                Document.ToolStack.Pop(Tool.Result.Cancel);
            }
       }

        /// <summary>
        /// Handles mouse move events where currentPoint is obtained via callback.
        /// This callback mousemove action is for move the place
        /// </summary>
        void tool_ReceiveMouseMoveCoord(object sender, EventArgs e)
        {
            IViewMapGeo lVM = sender as IViewMapGeo;

            MouseEventArgs lE = e as MouseEventArgs;
            Point pt = new Point();
            // In a 2D view the pick uses currentPoint converted from world to device coordinates;
            // in other views the raw mouse position is used; if neither applies, pt stays at
            // (0,0).
            if (lVM is ViewMap2D)
            {
                pt = ((IViewMap)lVM).WCtoDC(currentPoint);
            }
            else if( lE != null )
            {
                pt = new Point(lE.X, lE.Y);
            }
            // The 3D cursor is cleared in every view before re-picking, so the previous preview
            // does not remain on screen.
            foreach (IView view in Document.Views)
            {
                IViewMapGeo vm = view.ViewMap as IViewMapGeo;
                cursor.Clear3D(vm);
            }
            this.UpdateAllViews(ViewUpdateReason.Unknown);

            Vector3 interPt = null;
            // The section found under pt becomes the target for the next TransferPoint.
            mCurrentSection = this.PickRoofSection(lVM, pt, ref interPt);

            // Runs after mCurrentSection is updated, so the base handler works with the newly
            // picked section.
            base.OnMouseMove(sender, e as MouseEventArgs, lVM);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Setting the flag before calling OnActivate sends it into the closing branch, which
            // pops the tool stack before the dormer is built.
            mIsDormerCreation = true;
            OnActivate();
            try
            {
                Line3 ReferenceEdge = mCurrentSection.ReferenceEdge;
                Vector3 ReferenceVector = ReferenceEdge.p2 - ReferenceEdge.p1;
                // The world point is moved into the frame of the section's reference edge:
                // translated by minus the edge start and rotated by the edge direction angle from
                // Atan2. Only U and V are kept as the local position.
                Vector2 Pt = (Matrix34.Translation(-ReferenceEdge.p1.x, -ReferenceEdge.p1.y, -ReferenceEdge.p1.z) * Matrix34.RotationZ(Util.Atan2(ReferenceVector.y, ReferenceVector.x))).MultPointUV(point.x, point.y, 0);

                BasePropertiesCollList lPropCollList = new BasePropertiesCollList();
                this.DormerProps.ParentSection = mCurrentSection;
                this.DormerProps.LocalPosition = Pt;
                lPropCollList.Add(this.DormerProps);
                lPropCollList.AddRange(WallProps);
                lPropCollList.AddRange(LayoutProps);

                BaseDormer lNewDormer = NewDormer(Pt, mCurrentSection, lPropCollList, false);
                if (lNewDormer != null)
                {
                    Form form = this.CurrentViewMap.View as Form;
                    CyTreeDialog lDlg = new CyTreeDialog(DialogCreateFlags.Ok | DialogCreateFlags.Cancel);
                    // The dormer is inserted only if the dialog is confirmed with OK; otherwise it
                    // is disposed below.
                    if (DialogResult.OK == lDlg.ShowDialog(form, lNewDormer))
                    {
                        // View managers and clipping are suspended during insertion; each returned
                        // flag records whether this call did the disabling, so the finally block
                        // restores only what was changed here.
                        bool undodisabled = document.DisableAllViewMans(ViewMan.DefaultViewManUpdateFlags);
                        bool clippingDisabled = AECManager.DisableClipping();
                        try
                        {
                            AECElement containerElement = lNewDormer.GetSectionElement(mCurrentSection);
                            if (containerElement != null)
                            {
                                AECElement oldParent = lNewDormer.Parent as AECElement;
                                if (oldParent != null)
                                {
                                    // A dormer already held by a different element is detached
                                    // first, so after InsertIntoRoof it has a single parent.
                                    if (containerElement != oldParent)
                                        oldParent.RemoveChildElement(lNewDormer, false);
                                }
                                lNewDormer.InsertIntoRoof(containerElement);
                                Document.Insert(lNewDormer, Foil, UndoText);

                                CreateSufaceBuffer();
                            }
                        }
                        finally
                        {
                            if (clippingDisabled)
                                AECManager.EnableClipping();
                            AECManager.UpdateClipping(document);

                            if (undodisabled)
                                document.EnableAllViewMans(true);
                        }
                    }
                    else
                    {
                        lNewDormer.Dispose();
                    }
                    // Done is returned after a confirmed insertion and after a cancelled dialog
                    // alike; Continue below means NewDormer returned null and another point can be
                    // given.
                    return Tool.Result.Done;
                }

                return Tool.Result.Continue;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                // Any exception while building or inserting the dormer is logged and reported as
                // Error.
                return Tool.Result.Error;
            }
        }
    }
}
