/*
 * Places a shape dormer on a roof section with two clicks. The first click picks the section and
 * fixes the start point. The second click fixes the other end, and the x distance between the two
 * points, in a frame built from the section's reference edge, becomes the dormer width. Mouse
 * moves rebuild the cursor faces for the current step, and mouse-down stores the device point and
 * view that TransferPoint's first-step pick reads. After the second point a dialog edits the new
 * dormer before it is inserted into the roof and the document, with the step field carrying state
 * between calls.
 */
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Brivelin.CyCore.Collections;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using System.Diagnostics;
using Brivelin.PlugIns.RoofConstruction;
using ResourceHelper = Brivelin.PlugIns.RoofConstruction.ResourceHelper;
using CyCore = Brivelin.CyCore;
using CyMath = Brivelin.CyMath;
using CyGUI = Brivelin.CyGUI;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace DormerShapeTools
{
    class DormerToolTwoPoint : DormerToolBase
    {
        /// <summary>
        /// Output of the last section pick; in step 2 it still holds the first point and is the
        /// cursor origin when the width is not negative.
        /// </summary>
        private Vector3 rightClickInterPt;
        private readonly BasePropertiesCollList propertiesList;
        /// <summary>
        /// 1 while waiting for the first point and 2 for the second; TransferPoint advances it only
        /// after a section is found.
        /// </summary>
        private int step = 1;
        /// <summary>
        /// lpt1 and lpt2 are in the reference-edge frame returned by mToRef, not world coordinates.
        /// </summary>
        private Vector2 lpt1;
        private Vector2 lpt2;
        /// <summary>
        /// viewMap and the DCpt field are set on left mouse-down and read by the first-step pick in
        /// TransferPoint.
        /// </summary>
        private CyCore.IViewMapGeo viewMap;
        private Point DCpt;
        
        public DormerToolTwoPoint(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, eDormerTypes dtyp) :
            base(doc, foil, undoText, cursor, exclusiveMode, dtyp)
        {
            // Fills the dormerProps field, which is separate from the DormerProps property that
            // reads propertiesList.
            OnInitProperties();            

            propertiesList = new BasePropertiesCollList();
            CyCore.Collections.BasePropertiesCollList dormerShapes =
                CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseDormerShape), (int)dtyp);
            // With no global list for this dormer type, propertiesList stays empty, without wall
            // or layout entries either, and DormerProps returns null.
            if (dormerShapes != null)
            {
                foreach (CyCore.BaseProperties dp in dormerShapes)
                    propertiesList.Add(dp.Clone() as CyCore.BaseProperties);

                foreach (CyCore.BaseProperties p in WallProps)
                    propertiesList.Add(p.Clone() as CyCore.BaseProperties);

                foreach (CyCore.BaseProperties p in LayoutProps)
                    propertiesList.Add(p.Clone() as CyCore.BaseProperties);
            }
        }

        private void pick(CyCore.IViewMapGeo viewMap, Point DCpt)
        {
            try
            {
                // Cleared first so that a miss leaves no cursor shown.
                CursorFaces = null;

                switch (step)
                {
                    // point one of the dormer
                    case 1:
                        
                        // In step 1 each mouse move re-picks, so mCurrentSection follows the mouse
                        // until the first point is accepted.
                        mCurrentSection = PickRoofSection(viewMap, DCpt, ref rightClickInterPt);

                        if (mCurrentSection != null)
                        {
                            Trace.WriteLine("DormerToolOnePoint.OnMouseDown: " + rightClickInterPt);

                            CursorFaces = CreateTheCursor(mCurrentSection, rightClickInterPt);
                        }
                        break;

                    // point two of the dormer
                    case 2:

                        // Step 2 keeps the section from step 1 and does not pick again.
                        if (mCurrentSection != null)
                        {

                            Vector2 locL = mToRef(this.CurrentPoint);

                            Vector3 pt1 = rightClickInterPt;

                            double w = locL.x - lpt1.x;
                            // A negative width means the mouse is left of the first point, so the
                            // origin becomes the mouse x at the first point's y, converted back to
                            // world; e.g. lpt1.x 5 and mouse x 2 give w -3, origin at x 2, width
                            // 3.
                            if (w < 0.0)
                                pt1 = mFromRef(new Vector3(locL.x, lpt1.y, 0.0));
                            // The preview writes the width into the live properties, so the cursor
                            // shows the dragged width.
                            DormerProps.Width = Math.Abs(w);

                            Trace.WriteLine("DormerToolOnePoint.OnMouseDown: " + pt1);

                            CursorFaces = CreateTheCursor(mCurrentSection, pt1);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }

        public override CyCore.Tools.Tool.Result OnMouseMove(object sender, MouseEventArgs e, CyCore.IViewMapGeo viewMap)
        {
            try
            {
                base.OnMouseMove(sender, e, viewMap);

                // Nothing is re-picked or redrawn while the point is unchanged.
                if (currentPoint != lastCurrentPoint)
                {
                    // This local shadows the DCpt field, which only mouse-down sets.
                    Point DCpt;
                    // 2D view maps project the world current point to device coordinates; other
                    // views use the raw mouse position.
                    if (viewMap is CyCore.ViewMap2D)
                        DCpt = ((CyCore.IViewMap)viewMap).WCtoDC(currentPoint);
                    else
                        DCpt = new Point(e.X, e.Y);
                    pick(viewMap, DCpt);

                    CursorDormer shapeCursor = cursor as CursorDormer;
                    if (shapeCursor != null)
                    {
                        // The old cursor is erased before it is updated and repainted.
                        UpdateAllViews(CyCore.ViewUpdateReason.Erase);
                        shapeCursor.UpdateCursor();
                        UpdateAllViews(CyCore.ViewUpdateReason.Repaint);
                    }
                }

                return CyCore.Tools.Tool.Result.Success;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                // Errors are logged but still reported as Success, so the tool keeps running.
                return CyCore.Tools.Tool.Result.Success;
            }
        }


        public override CyCore.Tools.Tool.Result OnMouseDown(object sender, MouseEventArgs e, CyCore.IViewMapGeo viewMap)
        {
            try
            {
                // Only left clicks store the point and view, and they are stored before the base
                // call so that TransferPoint sees current values if that call reaches it.
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    DCpt = new Point(e.X, e.Y);
                    this.viewMap = viewMap;
                }

                return base.OnMouseDown(sender, e, viewMap);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return CyCore.Tools.Tool.Result.Success;
            }
        }

        protected override CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                BaseDormer initDormer = null;

                switch (step)
                {
                    // point one of the dormer
                    case 1:

                        // Picks again at the stored click point instead of reusing the preview
                        // pick; on a miss step stays 1 and the method returns Success, so the user
                        // can click again.
                        mCurrentSection = PickRoofSection(viewMap, DCpt, ref rightClickInterPt);

                        if (mCurrentSection != null)
                        {
                            Vector2 locL = mToRef(point);
                            DormerProps.ParentSection = mCurrentSection;
                            DormerProps.LocalPosition = locL;
                            lpt1 = locL;
                            ++step;
                        }
                        break;

                    // point two of the dormer
                    case 2:

                        lpt2 = mToRef(point);
                        double w = lpt2.x - lpt1.x;
                        // The position is the end with the smaller local x; e.g. lpt1 (4,1) and
                        // lpt2 (1,2) give w -3, position (1,2) and width 3.
                        DormerProps.LocalPosition = w < 0.0 ? lpt2 : lpt1;
                        DormerProps.Width = Math.Abs(w);
                        BasePropertiesCollList propsList = Properties;
                        // Passing false builds a real dormer, not a cursor preview.
                        initDormer = NewDormer(DormerProps.LocalPosition, mCurrentSection, propsList, false);
                        break;
                }


                // Only step 2 creates a dormer; after step 1 the method returns Success and waits
                // for the second point.
                if (initDormer != null)
                {
                    // show controles

                    Form mainForm = CurrentViewMap.View as Form;
                    CyPageDialog dlg = new CyTreeDialog(CyGUI.Base.DialogCreateFlags.EditBox
                        | CyGUI.Base.DialogCreateFlags.SizeBox | CyGUI.Base.DialogCreateFlags.SetupButton);
                    // The dormer is edited in the dialog before anything is added to the document.
                    if (DialogResult.OK == dlg.ShowDialog(mainForm, initDormer))
                    {
                        // The returned flags record whether redraw and clipping were on, so the
                        // finally block restores only what was active.
                        bool updateState = document.DisableAllViewMans(ViewManEnableToggleFlags.Redraw);
                        bool activeAECClip = AECManager.DisableClipping();
                        try
                        {
                            AECElement section = initDormer.GetSectionElement(mCurrentSection);
                            // This return still runs the finally block.
                            if (section == null)
                                return CyCore.Tools.Tool.Result.Finished;

                            AECElement initDormerParent = initDormer.Parent as AECElement;
                            if (initDormerParent != null && section != initDormerParent)
                            {
                                // if the dormer has been moved a parent we have to remove a child
                                initDormerParent.RemoveChildElement(initDormer, false);
                            }

                            // add to section and foil
                            initDormer.InsertIntoRoof(section);
                            // The insert is recorded under undoText.
                            document.Insert(initDormer, foil, undoText);

                            // Rebuilds the surface buffer from the foil as it is after the insert,
                            // for any later picks.
                            CreateSufaceBuffer();

                            return CyCore.Tools.Tool.Result.Finished;
                        }
                        finally
                        {
                            if (activeAECClip)
                                AECManager.EnableClipping();
                            // Clipping is updated whether or not it was active before.
                            AECManager.UpdateClipping(document);

                            if (updateState)
                                document.EnableAllViewMans(true);
                        }
                    }
                    else
                    {
                        // On cancel the new dormer is disposed and the tool ends.
                        initDormer.Dispose();
                        return CyCore.Tools.Tool.Result.Finished;
                    }
                }

                return CyCore.Tools.Tool.Result.Success;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                // Unlike the mouse handlers, a failure here aborts the tool.
                return CyCore.Tools.Tool.Result.Abort;
            }
        }

        /// <summary>
        /// Inverts the matrix built in mToRef, mapping local x and y (local z taken as 0) back to
        /// world; the matrix is rebuilt from the reference edge on each call, and a missing section
        /// or an error yields the zero vector.
        /// </summary>
        private Vector3 mFromRef(Vector3 inside)
        {
            try
            {
                if (mCurrentSection == null)
                    return new Vector3();

                Line3 line = mCurrentSection.ReferenceEdge;
                Vector3 vec = (line.p2 - line.p1);

                return Matrix34.Invert(Matrix34.Translation(-line.p1.x, -line.p1.y, -line.p1.z) * Matrix34.RotationZ(Util.Atan2(vec.y, vec.x))).MultPoint(inside.x, inside.y, 0.0);
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return new Vector3();
            }
        }

        /// <summary>
        /// Translates by minus the reference edge's p1, then rotates about Z by the angle of the
        /// direction from p1 to p2, and returns the UV result with the input z dropped. A missing
        /// section or an error yields the zero vector, which callers cannot tell apart from p1
        /// itself.
        /// </summary>
        private Vector2 mToRef(Vector3 outside)
        {
            try
            {
                if (mCurrentSection == null)
                    return new Vector2();

                Line3 line = mCurrentSection.ReferenceEdge;
                Vector3 vec = (line.p2 - line.p1);

                return (Matrix34.Translation(-line.p1.x, -line.p1.y, -line.p1.z) * Matrix34.RotationZ(Util.Atan2(vec.y, vec.x))).MultPointUV(outside.x, outside.y, 0.0);
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return new Vector2();
            }
        }

        protected override Type DormerObjectType
        {
            get { return typeof(BaseDormerShape); }
        }

        protected override Type DormerPropertiesType
        {
            get { return typeof(DormerShapeProperties); }
        }

        /// <summary>
        /// Returned list is the one handed to NewDormer in TransferPoint.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get { return propertiesList; }
        }

        /// <summary>
        /// Provides default and current properties for the tool
        /// </summary>
        public override DormerBaseProperties DormerProps
        {
            // Reads the DormerShapeProperties entry of propertiesList, so position and width
            // written through it reach the list passed to NewDormer.
            get { return propertiesList.GetTypedObject(typeof(DormerShapeProperties)) as DormerBaseProperties; }
        }

        public override void SetStatusbarText()
        {
            try
            {
                string text = undoText;
                // Any step other than 2 shows the first-point prompt.
                switch (step)
                {
                    default:
                        text += " : " + ResourceHelper.GetString("strDormerToolPoint1");
                        break;

                    case 2:
                        text += " : " + ResourceHelper.GetString("strDormerToolPoint2");
                        break;
                }

                CyCore.Application.StatusbarText = text;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }
        /// <summary>
        /// Sets the cursoring flag on each DormerShapeProperties entry before building the dormer;
        /// other entries pass through unchanged.
        /// </summary>
        protected override BaseDormer NewDormer(CyMath.Vector2 refPoint, RoofSection pickedSection, BasePropertiesCollList propsList, bool cursorring)
        {
            // set cursoring

            foreach (DormerShapeProperties dp in propsList.OfType<DormerShapeProperties>())
                dp.IsCursoring = cursorring;

            // create new object

            return new BaseDormerShape(document, pickedSection, cursorring, propsList);
        }
        /// <summary>
        /// Keeps only surfaces with no BaseDormerShape ancestor and with RoofSurface geometry, so
        /// surfaces inside a shape dormer cannot be picked.
        /// </summary>
        protected override void CreateSufaceBuffer()
        {
            try
            {
                mSurfaces = new List<AECRoofSurface>();

                Type dormerType = typeof(BaseDormerShape);

                foreach (BaseRoofSurface s in foil.BaseObjectList.OfType<BaseRoofSurface>())
                {
                    if (s.FindParent(dormerType) == null)
                        if (s.RoofSurface != null)
                            mSurfaces.Add(s);
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }

        protected void OnInitProperties()
        {
            // Uses mType, which must already be set when the constructor body calls this.
            dormerProps = (DormerShapeProperties)CyCore.Application.BaseProps.FindBaseProperties(
                typeof(BaseDormerShape), (int)mType, typeof(DormerShapeProperties));

            if (dormerProps == null)
            {
                // With no global entry, a new instance is filled from the configuration category
                // matching its property type.
                dormerProps = new DormerShapeProperties(mType);

                // read default values for the dormer
                // from global settings

                CyDialogDefaultsEventArgs args = new CyDialogDefaultsEventArgs();
                args.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(
                    CyConfigCategoryType.Property, dormerProps)];

                dormerProps.ReadDefaults(args);
            }

            // Default materials are added whenever the list is empty, including for properties
            // found globally.
            if (dormerProps.Materials.Count == 0)
                dormerProps.CreateDefaultMaterials();
        }

        protected override AECRoofSurface PickRoofSurface(CyMath.Ray viewRay, ref CyMath.Vector3 outInterPt)
        {
            // The base result is discarded; only the buffered surfaces are searched.
            base.PickRoofSurface(viewRay, ref outInterPt);

            return BaseRoofShape.PickRoofSurface(mSurfaces, viewRay, ref outInterPt);
        }
    }
}
