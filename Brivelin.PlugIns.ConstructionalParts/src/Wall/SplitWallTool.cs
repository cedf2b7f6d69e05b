/*
 * Splits a picked wall in two at the point where the click projects onto its centre line. The wall
 * is removed in one undo entry. Two clones, one ending and one starting at that point, are then
 * inserted in a grouped entry together with clones of its child elements, each attached to the
 * part whose centre line holds the child's origin. CreateCursorLines3D sets the cross-line length
 * that the cursor reads and shows a refusal cursor for walls with fixed intersections, and the
 * status bar shows the distances to both ends.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Segments;
using Brivelin.CyAEC.Elements.Structure.Columns;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class SplitWallTool : ChooseWallTool
    {
        private double cursorLineLength;

        public SplitWallTool(Document doc,BFoil foil,string undoText) : base(doc,foil,undoText,ChooseType.Wall)
        {
            this.exclusivityMode = Tool.ExclusiveMode.MouseMove;
            this.cursor = new SplitWallCursor(this);
        }

        /// <summary>
        /// Does nothing and returns Successful when no wall is picked, when the wall has a fixed
        /// intersection, or when the projected point lies at either end, where one part would have
        /// zero length; it returns Failed while an undo entry is already open. Example: a wall from
        /// (0,0) to (5,0) clicked near (2,0.3) is cut at (2,0) into (0,0)-(2,0) and (2,0)-(5,0).
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            if ( base.CurrentWall == null )
            {
                return Tool.Result.Successful;
            }
            if ( this.document.DocUndoManager.CurrentEntry != null )
            {
                return Tool.Result.Failed;
            }
            if ( base.CurrentWall.HasFixedIntersection() )
            {
                return Tool.Result.Successful;
            }
            Vector3 position = base.CurrentWall.CenterLine.PerpendicularPoint(point);
            if ( Util.NearZero(base.CurrentWall.CenterLine.p1.GetDistanceTo(position)) || Util.NearZero(base.CurrentWall.CenterLine.p2.GetDistanceTo(position)) )
            {
                return Tool.Result.Successful;
            }
            bool toggleViewMans = base.Document.DisableAllViewMans(ViewManEnableToggleFlags.Redrawing);
            bool toggleClipping = CyAEC.AECManager.DisableClipping();
            try
            {
                // Clones of the children are taken before the wall is removed; the clones, not the
                // originals, are attached to the new walls.
                AECElementList aecelementList = new AECElementList(base.CurrentWall.Children.Count);

                foreach (IAECElement aecelement in base.CurrentWall.Children)
                {
                    aecelementList.Add((IAECElement)aecelement.Clone());
                }


                this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Action,ResourceHelper.GetString("strSplitWallUndo01"),null,false);
                CurrentWall.TransparentVisualization = false;
                this.document.Remove(base.CurrentWall,Document.UndoMode.EntireGlobalAction);
                this.document.DocUndoManager.CloseEntry();
                this.document.DocUndoManager.OpenEntry(UndoManager.UndoType.Group,ResourceHelper.GetString("strSplitWallUndo02"),null,false);
                // Each part is a clone of the removed wall with one end moved to the split point.
                // Its transformation is reset and moved to its own p1, so the end part's origin
                // becomes the split point.
                BaseWall startWall = (BaseWall) CurrentWall.Clone();
                startWall.CenterLine.p2.CopyValuesFrom(position);
                startWall.Transformation.Reset(); 
                startWall.Transformation.MoveTo(startWall.CenterLine.p1);
                BaseWall endWall = (BaseWall)CurrentWall.Clone();
                endWall.CenterLine.p1.CopyValuesFrom(position);
                endWall.Transformation.Reset(); 
                endWall.Transformation.MoveTo(endWall.CenterLine.p1);
                this.document.Insert(startWall,foil,Document.UndoMode.EntireGlobalAction);
                this.document.Insert(endWall,foil,Document.UndoMode.EntireGlobalAction);
                // A child whose origin lies on the start part's centre line goes to that part, and
                // any other child goes to the end part; children that are not AECElement are not
                // inserted again.
                foreach (IAECElement aecelement in aecelementList)
                {
                    AECElement childElement = aecelement as AECElement;
                    if ( childElement != null )
                    {
                        if ( startWall.CenterLine.OnLineSegment(childElement.Transformation.Matrix.Origin) )
                        {
                            startWall.AddChildElement(childElement, false);
                        }
                        else
                        {
                            endWall.AddChildElement(childElement, false);
                        }
                        this.document.Insert(childElement,foil,Document.UndoMode.EntireGlobalAction);
                    }
                }
                this.document.DocUndoManager.CloseEntry();
            }
            finally
            {
                // Clipping errors are logged rather than thrown, so the view managers still get
                // re-enabled; each setting is restored only if this call switched it off.
                if ( toggleClipping )
                {
                    try
                    {
                        CyAEC.AECManager.EnableClipping();
                        CyAEC.AECManager.UpdateClipping(this.document);
                    }
                    catch ( Exception e )
                    {
                        Logging.Log(this,e);
                    }
                }
                if ( toggleViewMans )
                {
                    this.document.EnableAllViewMans(true);
                }
            }
            // The selection is cleared, so the tool continues with no wall picked.
            this.currentObject = null;
            base.CurrentWall = null;
            base.UpdateAllViews(ViewUpdateReason.SelectionChanged);

            return Tool.Result.Successful;
        }

        protected override void CreateCursorLines3D(IViewMapGeo viewMap)
        {
            base.CreateCursorLines3D(viewMap);
            FormCursor = Cursors.Default;
            if ( base.CurrentWall == null )
            {
                base.Cursor.Lines3DClear();
                return;
            }
            if ( base.CurrentWall.HasFixedIntersection() )
            {
                FormCursor = Cursors.No;
            }
            // Three wall thicknesses on each side of the centre line; SplitWallCursor reads this
            // through CursorLineLength.
            this.cursorLineLength = base.CurrentWall.Thickness * 3;
        }

        /// <summary>
        /// Shows the pointer coordinates and the distances from the projected point to the wall's
        /// start and end, each rounded to two decimals.
        /// </summary>
        public override void SetStatusbarText()
        {
            if ( base.CurrentWall == null )
            {
                base.SetStatusbarText();
                return;
            }
            Vector3 v = base.CurrentWall.CenterLine.PerpendicularPoint(currentPoint);
            double distanceToStart = base.CurrentWall.CenterLine.p1.GetDistanceTo(v);
            double distanceToEnd = base.CurrentWall.CenterLine.p2.GetDistanceTo(v);
            CyCore.Application.StatusbarText = string.Format("{0}; x: {1,6:F2}, y: {2,6:F2}, z: {3,6:F2};  {4}1: {5,6:F2}; {6}2: {7,6:F2})",ResourceHelper.GetString("strStatusSplitWall"),Util.Round(currentPoint.x,2),Util.Round(currentPoint.y,2),Util.Round(currentPoint.z,2),Brivelin.CyCore.ResourceHelper.GetString("strStatusToolLength"),Util.Round(distanceToStart,2),Brivelin.CyCore.ResourceHelper.GetString("strStatusToolLength"),Util.Round(distanceToEnd,2));
        }

        public double CursorLineLength
        {
            get
            {
                return this.cursorLineLength;
            }
        }
    }
}
