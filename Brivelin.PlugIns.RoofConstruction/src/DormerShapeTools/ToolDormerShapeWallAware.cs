/*
 * Builds a dormer that reproduces an existing one at a new picked point. With isMoveAction it also
 * removes the old dormer, which makes the tool a move. The constructor sorts the given properties
 * into dormer-shape, wall and layout lists. CreateTheCursor and TransferPoint both build a dormer
 * from those lists and call AdujustDormerHeight so that its first three sections match the old
 * dormer's crease heights. CreateTheCursor only turns that temporary dormer into preview polygons.
 * TransferPoint confirms the dormer in a dialog, inserts it into the roof, copies surfaces and
 * wall openings from the old dormer, and records insertion and removal together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyUtil;
using Brivelin.PlugIns.RoofConstruction;

using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace DormerShapeTools
{
    /// <summary>
    /// one point dormer tool that recreates an existing dormer shape with its heights, surfaces and openings
    /// </summary>
    internal class ToolDormerShapeWallAware : ToolDormerShapeOnePoint
    {
        /// <summary>
        /// When true, TransferPoint removes mBaseOldDormer in the same undo entry that inserts the
        /// new dormer.
        /// </summary>
        private readonly bool mIsMoveAction;
        /// <summary>
        /// Source dormer: its roof sections and children are read at indexes 0 to 2, its surfaces
        /// and openings are copied, and its crease heights are matched.
        /// </summary>
        private readonly BaseDormerShape mBaseOldDormer;
        private readonly DormerShapeProperties mDormerShapeProps;
        private readonly BasePropertiesCollList mWallProps = new BasePropertiesCollList(null, 3);
        private readonly BasePropertiesCollList mLayoutProps = new BasePropertiesCollList(null, 3);
        public ToolDormerShapeWallAware(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, eDormerTypes dormerType,
            BasePropertiesCollList properties, BaseDormerShape baseOldDormer, bool isMoveAction = false) : base(doc, foil, undoText, cursor, exclusiveMode, dormerType)
        {
            this.mIsMoveAction = isMoveAction;
            this.mBaseOldDormer = baseOldDormer;
            // Each property object is tested against all three types, so an object matching
            // several ends up in each matching slot. If several DormerShapeProperties are given,
            // the last one wins; if none is given, mDormerShapeProps stays null.
            foreach (BaseProperties baseProp in properties)
            {
                DormerShapeProperties dormerShapeProps = baseProp as DormerShapeProperties;
                if (dormerShapeProps != null)
                {
                    this.mDormerShapeProps = dormerShapeProps;
                }

                BaseWallProperties wallProps = baseProp as BaseWallProperties;
                if (wallProps != null)
                {
                    this.mWallProps.Add(wallProps);
                }

                BaseLayoutProperties layoutProps = baseProp as BaseLayoutProperties;
                if (layoutProps != null)
                {
                    this.mLayoutProps.Add(layoutProps);
                }
            }
        }

        /// <summary>
        /// perform the actual tool action
        /// </summary>
        /// <param name="point">point with world coordinates</param>
        /// <returns>result</returns>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                Line3 ReferenceEdge = mCurrentSection.ReferenceEdge;
                Vector3 ReferenceVector = ReferenceEdge.p2 - ReferenceEdge.p1;
                // Converts the world point into the reference edge's frame, translated by minus
                // the edge start and rotated by the edge's Atan2 angle, keeping only U and V.
                Vector2 PickedPoint = (Matrix34.Translation(-ReferenceEdge.p1.x, -ReferenceEdge.p1.y, -ReferenceEdge.p1.z) * Matrix34.RotationZ(Util.Atan2(ReferenceVector.y, ReferenceVector.x))).MultPointUV(point.x, point.y, 0);

                // Both property objects get the same section and position, but only
                // mDormerShapeProps goes into the list passed to NewDormer, together with the
                // collected wall and layout properties.
                this.DormerProps.ParentSection = mCurrentSection;
                this.DormerProps.LocalPosition = PickedPoint;
                this.mDormerShapeProps.ParentSection = mCurrentSection;
                this.mDormerShapeProps.LocalPosition = PickedPoint;
                BasePropertiesCollList lPropCollList = new BasePropertiesCollList();
                lPropCollList.Add(mDormerShapeProps);
                lPropCollList.AddRange(mWallProps);
                lPropCollList.AddRange(mLayoutProps);

                // Called with false here and with true for the preview in CreateTheCursor.
                BaseDormer lNewDormer = NewDormer(PickedPoint, mCurrentSection, lPropCollList, false);
                if (lNewDormer != null)
                {
                    //adjust the height of new dormer in order to make gable wall is same as original dormer
                    this.AdujustDormerHeight(lNewDormer);

                    Form form = this.CurrentViewMap.View as Form;
                    CyTreeDialog lDlg = new CyTreeDialog(DialogCreateFlags.Ok | DialogCreateFlags.Cancel);
                    // Only OK in the property dialog inserts the dormer; any other result disposes
                    // it, and the tool still ends with Done.
                    if (DialogResult.OK == lDlg.ShowDialog(form, lNewDormer))
                    {
                        // Each flag records whether this call disabled view managers or clipping,
                        // so the finally block re-enables only what was disabled here.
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
                                    // Detaching from a different parent before InsertIntoRoof
                                    // keeps the dormer from being held by two elements.
                                    if (containerElement != oldParent)
                                        oldParent.RemoveChildElement(lNewDormer, false);
                                }
                                lNewDormer.InsertIntoRoof(containerElement);

                                #region keep same structure for surfaces
                                // For each of the first three sections, the old surface under the
                                // first crease is cloned with its children into the new section.
                                // This happens only when that old surface has children and the new
                                // first crease has no surface yet; an existing surface in the new
                                // dormer is kept as it is.
                                for (int i = 0; i < 3; i++)
                                {
                                    // The direct cast throws if the old child at this index is not
                                    // a roof section; the exception reaches the outer catch and
                                    // the tool returns Error.
                                    BaseRoofSection oldSection = (BaseRoofSection)this.mBaseOldDormer.Children[i];
                                    BaseRoofSurface baseOldSurface = oldSection?.Children.OfType<BaseRoofCrease>().FirstOrDefault()?.Children.OfType<BaseRoofSurface>().FirstOrDefault();

                                    if (baseOldSurface != null && baseOldSurface.Children.Count > 0)
                                    {
                                        BaseRoofSection newSection = (BaseRoofSection)lNewDormer.Children[i];

                                        BaseRoofCrease crease = newSection?.Children.OfType<BaseRoofCrease>().FirstOrDefault();
                                        if (crease != null)
                                        {
                                            BaseRoofSurface surface = crease.Children.OfType<BaseRoofSurface>().FirstOrDefault();
                                            if (surface == null)
                                            {
                                                surface = baseOldSurface.CloneWithChildren(null, true, null, false) as BaseRoofSurface;
                                                if (surface != null)
                                                    crease.AddChildElement(surface, false);
                                            }
                                        }
                                    }
                                }

                                #endregion

                                #region copy openings from the old shape to the new shape
                                //figure out all the walls in new shape, we won't change the wall side of the opening
                                int roofSectionSideIndex = 0;
                                // Walls are paired by order: openings of the n-th old wall go to
                                // walls[n] of the new dormer. If an old wall with a matching
                                // opening has no counterpart, the index throws and the tool
                                // returns Error.
                                List<BaseWall> walls = lNewDormer.Children.OfType<BaseWall>().ToList();
                                //walk through all the walls in old shape
                                foreach (BaseWall roof in mBaseOldDormer.Children.OfType<BaseWall>().ToList())
                                {
                                    foreach (BaseWindowConstruction winCon in roof.Children.OfType<BaseWindowConstruction>())
                                    {
                                        BaseWindowConstruction newOpening = winCon.Clone() as BaseWindowConstruction;
                                        if (newOpening != null)
                                        {
                                            newOpening.SetInsertionParent(null);
                                            Line2 centerLine = new Line2(roof.CenterLine);
                                            // Openings whose origin is not on the old wall's
                                            // center line segment are not copied.
                                            if (centerLine.OnLineSegment(new Vector2(winCon.Transformation.Matrix.Origin)))
                                            {
                                                // Distance from the start of the old center line,
                                                // reused along the new wall's center line: an
                                                // opening 1.2 from the old wall's start is placed
                                                // 1.2 from the new wall's start.
                                                double distance = centerLine.p1.GetDistanceTo(new Vector2(winCon.Transformation.Matrix.Origin));
                                                //same wall, should be no issue
                                                Vector3 identicalPoint = walls[roofSectionSideIndex].CenterLine.CreateCollinearPoint(distance);
                                                //need to adjust the height,  
                                                //the openning heights may be different between new element and old element
                                                double height = mBaseOldDormer.DormerProperties.RoofSections[1].RoofCreases[0].Height - lNewDormer.DormerProperties.RoofSections[1].RoofCreases[0].Height;
                                                // The z shift is the difference between the old and
                                                // new first crease heights of section 1. For
                                                // example, old 3.0 and new 2.6 give 0.4, so an
                                                // opening at z 5.0 is set to 4.6.
                                                identicalPoint.z = winCon.Transformation.Matrix.Origin.z - height;
                                                //adjust the opening
                                                newOpening.Transformation.Reset();
                                                // The transformation is rebuilt from scratch:
                                                // rotated by 90 degrees minus the direction angle of
                                                // the new wall's inside face, moved to the computed
                                                // point, and given the outside face normal as
                                                // reference normal.
                                                newOpening.Transformation.RotateZ(Util.DegreesToRadians(90) - walls[roofSectionSideIndex].WallSides[WallSideType.Inside].Direction.Angle);
                                                newOpening.Transformation.MoveTo(identicalPoint);
                                                newOpening.RefNormal.CopyValuesFrom(walls[roofSectionSideIndex].WallSides[WallSideType.Outside].GetNormal());

                                                WindowRepresentationProperties newReprProps = newOpening.WindowRepresentationProps;
                                                BSillText sillText = winCon.FindSillText();
                                                // A sill text is created for the copy only when the
                                                // old opening has one and the copy's representation
                                                // properties exist and have ShowSillText set; it
                                                // uses a new TextProperties built from the old one.
                                                if (sillText != null && newReprProps != null && newReprProps.ShowSillText)
                                                {
                                                    TextProperties textProps = new TextProperties(sillText.TextProps);
                                                    BSillText newText = new BSillText(document, newOpening, this.currentViewMap.View, textProps);
                                                }
                                                walls[roofSectionSideIndex].AddChildElement(newOpening, false);
                                            }
                                        }
                                    }
                                    // Advances once for every old wall, with or without openings,
                                    // so the pairing with the new walls stays aligned.
                                    roofSectionSideIndex += 1;
                                }
                                #endregion

                                // The new dormer is inserted before the old one is removed, so in
                                // a move the old dormer is removed only after the new one is in
                                // the document.
                                // One undo step: Undo takes the new dormer out and puts the old one back.
                                document.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Insert, UndoText);
                                document.Insert(lNewDormer, Foil, UndoText);
                                if (mIsMoveAction)
                                {
                                    document.Remove(mBaseOldDormer);
                                }
                                document.DocUndoManager.CloseEntry();

                                CreateSufaceBuffer();
                            }
                        }
                        finally
                        {
                            if (clippingDisabled)
                                AECManager.EnableClipping();
                            // Clipping is recomputed even when insertion was skipped or threw.
                            AECManager.UpdateClipping(document);

                            if (undodisabled)
                                document.EnableAllViewMans(true);
                        }
                    }
                    else
                    {
                        lNewDormer.Dispose();
                    }

                    return Tool.Result.Done;
                }

                // NewDormer returned null, so the tool keeps running and waits for another point.
                return Tool.Result.Continue;

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return Tool.Result.Error;
            }
        }

        /// <summary>
        /// Builds preview polygons for a pick. The same property setup as in TransferPoint is
        /// placed at interPt, a temporary dormer is made with its heights matched to the old
        /// dormer, and its dormer roof faces are returned.
        /// </summary>
        protected override Poly3List CreateTheCursor(RoofSection pickedSection, Vector3 interPt)
        {
            Poly3List cursors = new Poly3List();
            Line3 ReferenceEdge = pickedSection.ReferenceEdge;
            Vector3 ReferenceVector = ReferenceEdge.p2 - ReferenceEdge.p1;
            Vector2 PickedPoint = (Matrix34.Translation(-ReferenceEdge.p1.x, -ReferenceEdge.p1.y, -ReferenceEdge.p1.z) * Matrix34.RotationZ(Util.Atan2(ReferenceVector.y, ReferenceVector.x))).MultPointUV(interPt.x, interPt.y, 0);

            this.DormerProps.ParentSection = pickedSection;
            this.DormerProps.LocalPosition = PickedPoint;
            this.mDormerShapeProps.ParentSection = mCurrentSection;
            this.mDormerShapeProps.LocalPosition = PickedPoint;
            BasePropertiesCollList lPropCollList = new BasePropertiesCollList();
            lPropCollList.Add(mDormerShapeProps);
            lPropCollList.AddRange(mWallProps);
            lPropCollList.AddRange(mLayoutProps);

            // On a section with more than one crease, RoofAttic, Split and Shed dormers get no
            // preview: null is returned before any dormer is built.
            if(pickedSection.RoofCreases.Count > 1)
            {
                if (this.DormerProps.Typ == eDormerTypes.RoofAttic || this.DormerProps.Typ == eDormerTypes.Split || this.DormerProps.Typ == eDormerTypes.Shed)
                    return null;
            }

            BaseDormer lNewDormer = NewDormer(PickedPoint, pickedSection, lPropCollList, true);
            if (lNewDormer == null)
                return null;

            //adjust z-axis value to keep same with original dormer roof
            this.AdujustDormerHeight(lNewDormer);

            #region add the roof face of the lNewDormer into cursor
            // The style is filled from the temporary parent roof when there is one; with a null
            // parent, the copy is skipped and the style is computed without those values.
            CyRoofStyle cyRoofStyle = new CyRoofStyle();
            ((AECRoofElement)lNewDormer.ParentRoofTemporary)?.CopyValuesTo(cyRoofStyle);
            double height = 0;
            // Preview faces are lifted by the story level of the current foil, or by 0 when no
            // story is found; a level of 3.0 turns a face point at z 2.5 into 5.5.
            BStory story = AECManager.GetStoryFromFoil(Document, Foil);
            if (story != null)
                height = story.Level;
            if (cyRoofStyle.ComputeRoof())
            {
                foreach (Poly3 Entry in cyRoofStyle.GetRoofPolygons())
                {
                    CyRoofSurface roofDormer = (CyRoofSurface)Entry;
                    // Only faces flagged as coming from the dormer go into the cursor, so the rest
                    // of the roof is not drawn in the preview.
                    if (roofDormer.IsFromDormer)
                    {
                        Poly3 proj = new Poly3();
                        foreach (Vector3 pt in roofDormer.Points)
                            proj.Points.Add(new Vector3(pt.x, pt.y, pt.z + height));
                        cursors.Add(proj);
                    }
                }
            }
            #endregion

            // The list is empty when ComputeRoof fails or no dormer face is found.
            return cursors;
        }

        /// <summary>
        /// adjust the new dormer height to keep the same structure with original dormer
        /// </summary>
        /// <param name="newDormer"></param>
        private void AdujustDormerHeight(BaseDormer newDormer)
        {
            // For each of sections 0 to 2, the new section is shifted in z by the difference
            // between its first crease height and the original's, and CollarBeamHeightBE follows
            // by the same amount. For example, new 2.4 and original 2.7 move the section up 0.3
            // and raise the collar beam height by 0.3. Equal heights leave the section unchanged.
            for (int i = 0; i < 3; i++)
            {
                //3 sections' dormer. should not consider if more dormer need to create
                RoofSection newSection = newDormer.DormerProperties.RoofSections[i];
                RoofSection origSection = this.mBaseOldDormer.DormerProperties.RoofSections[i];

                if (newSection.RoofCreases[0].Height < origSection.RoofCreases[0].Height)
                {
                    double moveHeight = origSection.RoofCreases[0].Height - newSection.RoofCreases[0].Height;
                    newSection.MoveZ(moveHeight);
                    newSection.RoofCreases[0].CollarBeamHeightBE += moveHeight;
                }
                if (newSection.RoofCreases[0].Height > origSection.RoofCreases[0].Height)
                {
                    double moveHeight = newSection.RoofCreases[0].Height - origSection.RoofCreases[0].Height;
                    newSection.MoveZ(-moveHeight);
                    newSection.RoofCreases[0].CollarBeamHeightBE -= moveHeight;
                }
            }
        }
    }
}
