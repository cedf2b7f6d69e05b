using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Presentation.CADCore;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Drawing;
using Brivelin.CyUtil.Windows.Forms;
using Point3 = Brivelin.CyMath.Vector3;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.StairConstruction
{
    /// <summary>
    /// Tool
    /// </summary>
    [Serializable]
    public class StairTool : ToolPolygon
    {
        private readonly BaseStairProperties properties;
        private readonly CursorType cursorType;

        private eStairSide mode;

        ///<summary>
        ///Cursor type
        ///</summary>
        public enum CursorType : int 
        {
            ///<summary>
            ///Click to set points
            ///</summary>
            TwoPoints,

            /// <summary>
            /// Tape Worm
            /// </summary>
            TapeWorm 
        }

        /// <param name="doc">The document</param>
        /// <param name="foil">The foil</param>
        /// <param name="undoText">The undo/redo description</param>
        /// <param name="cursor">The cursor</param>
        /// <param name="exclusiveMode"> All ViewMans are disabled while tool is in use </param>
        /// <param name="cursorType">CursorType</param>
        public StairTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, CursorType cursorType)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Open)
        {
            // The registered stair defaults are used when present; otherwise a new set is created
            // for this tool.
            this.properties = Application.BaseProps.FindBaseProperties(typeof(BaseStair)) as BaseStairProperties;
            if (this.properties == null)
                this.properties = new BaseStairProperties(typeof(BaseStair));

            this.properties.Materials.InstantiateVisuMaterials(true);
            // The level is allowed to change so the stair can span between stories.
            this.properties.LevelChangeable = true;

            this.cursorType = cursorType;

            // A default stair cursor is created only when the caller passes no cursor.
            if (cursor == null)
                InstantiateCursor();
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // A new list is built on every call, but it holds the same shared properties
                // instance.
                BasePropertiesCollList list = new BasePropertiesCollList();
                list.Add(this.properties);
                return list;
            }
        }

        /// <summary>
        /// Modify the cursor after the current ViewMan became active and was replaced by the old one.
        /// </summary>
        /// <param name="viewMap">ViewMan from which the MouseDown event was sent.</param>
        /// <remarks>
        /// The Cursor is new created and added to the new ViewMan.<br />
        /// Also the Cursor inside the current ViewMan is updated.
        /// </remarks> 
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            CursorStair cursor = this.cursor as CursorStair;

            if (cursor == null)
                return;
            // Only the view currently receiving input gets its 3D cursor rebuilt; other views keep
            // theirs.
            if (viewMap != currentViewMap)
                return;

            cursor.Clear3D(viewMap);

            // The views are erased before the cursor moves and redrawn after it, so no stale
            // cursor image is left behind.
            UpdateAllViews(ViewUpdateReason.ViewEraseAll);
            cursor.UpdateCursor(currentPoint);
            UpdateAllViews(ViewUpdateReason.ViewOpaqueAll);

            cursor.Draw3D(viewMap, Vector3.zeroVector);
        }

        /// <summary>
        /// Show the coordiante of the last point of the current polyline and the length and the angle of the next line element in the status bar.
        /// </summary>
        public override void SetStatusbarText()
        {
            // Without a placed point there is no start point, length or angle to show, so the base
            // text is used instead.
            if (Poly.PointCount == 0)
            {
                base.SetStatusbarText();
                return;
            }

            Vector2 v1 = new Vector2(this.CurrentPoint.x, this.CurrentPoint.y);
            Vector2 v2 = new Vector2(Poly.Points[Poly.PointCount - 1].x,
                                      Poly.Points[Poly.PointCount - 1].y);

            // Length and angle are measured from the last placed point to the cursor.
            double l = v2.Subtracted(v1).Length;
            double a = v1.Subtracted(v2).Angle;

            Application.StatusbarText = string.Format("{0}  x: {1}, y: {2}, z: {3}; {4}: {5}; {6}: {7}",
                                ResourceHelper.GetString("CursorStart"),
                                Util.Round(Poly.Points[Poly.PointCount - 1].x, 2),
                                Util.Round(Poly.Points[Poly.PointCount - 1].y, 2),
                                Util.Round(Poly.Points[Poly.PointCount - 1].z, 2),

                                ResourceHelper.GetString("CursorLength"),
                                Util.Round(l, 2),

                                ResourceHelper.GetString("CursorAngle"),
                                Util.Round(Util.RadiansToDegrees(a), 2));
        }

        /// <summary>
        /// Modify the cursor to modify a polyline.
        /// </summary>
        /// <remarks> Called if the TAB key is pressed. </remarks>     
        public override void ToggleInputMode()
        {
            // The views are erased first so that the preview drawn in the old mode does not remain
            // on screen.
            UpdateAllViews(ViewUpdateReason.ViewEraseAll);

            // TAB cycles the input mode through the values 0, 1 and 2 and then wraps back to 0.
            mode++;
            if ((int)mode > (int)eStairSide.StairRight)
                mode = eStairSide.StairCenter;
        }

        /// <summary>
        /// Finish the tool
        /// </summary>
        /// <param name="aborted">true: The user didn't agree with the inserting of the polyline.</param>
        /// <returns>Brivelin.CyCore.Tools.Tool.Result</returns>
        public override Tool.Result Finish(bool aborted)
        {
            // The base is always finished first; on confirmation the result is replaced by End
            // after the stair has been built.
            Tool.Result result = base.Finish(aborted);
            if(!aborted)
            {
                this.Execute();

                Poly.Points.Clear();

                return Tool.Result.End;
            }
            Poly.Points.Clear();
            return result;
        }

        /// <summary>
        /// Reacts to a key pressed
        /// </summary>
        /// <param name="sender">The object which sent the event</param>
        /// <param name="e">Describes the key pressed</param>
        /// <param name="viewMap">ViewMan from which the KeyDown event was sent.</param>
        /// <returns>Result of the call</returns>
        /// <remarks>
        /// Check the method for more information what the keys are doing.
        /// </remarks> 
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result r = base.OnKeyDown(sender, e, viewMap);
            switch (r) {
                case Tool.Result.End:
                    // An End request with fewer than two points is turned into Active, because a
                    // walking path needs a start and an end point.
                    if(Poly.Points.Count >= 2) {
                        this.Execute();
                        Poly.Points.Clear();
                        return Tool.Result.End;
                    } else {
                        return Tool.Result.Active;
                    }
                case Tool.Result.Abort:
                    // Aborting drops the collected points so the next input starts from an empty
                    // polygon.
                    Poly.Points.Clear();
                    break;
                default:
                    break;
            }
            return r;
        }

        /// <summary>
        /// Called when the user wants to set the properties of a tool manually. 
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The dialog event data</param>   
        public override void Menu_PropertiesClick(object sender, DialogEventArgs e)
        {
            base.Menu_PropertiesClick(sender, e);
        }

        public eStairSide Mode
        {
            get
            {
                return this.mode;
            }
        }

        /// <summary>
        /// Event will be called on MouseUp
        /// </summary>
        public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            if (e.Button == MouseButtons.Right)
            {
                base.OnMouseUp(sender, e, viewMap, contextMenu);
            }
            else
            {
                // In two-point mode the stair is built as soon as the second point is set by any
                // button other than the right one; tape-worm input waits for an explicit finish.
                if (cursorType == CursorType.TwoPoints && Poly.Points.Count >= 2)
                {
                    this.Execute();
                    Poly.Points.Clear();
                }
            }
            // Active is returned on every path, so the tool is only ended through Finish or the
            // keyboard.
            return Tool.Result.Active;
        }

        private void InstantiateCursor()
        {
            cursor = new CursorStair(this);
        }

        private void Execute()
        {
            // DisableAllViewMans reports whether it disabled anything; the finally block
            // re-enables the views only in that case, so an early failure cannot leave them
            // disabled.
            bool undoActive = document.DisableAllViewMans(ViewManEnableToggleFlags.OthersInViewPorts);
            try
            {
                // The shared defaults are cloned so that the polygon, input mode and computed step
                // values written below stay with this stair and never leak into the tool's
                // properties for the next stair.
                BaseStairProperties baseStairProperties = (BaseStairProperties)((CyDialogData)this.properties).Clone();

                // The polygon is copied because Poly.Points is cleared by every caller right after
                // Execute returns.
                baseStairProperties.InputPolygon = new Poly3(this.Poly);
                baseStairProperties.InputMode = this.mode;

                BStory story = AECManager.GetStoryFromFoil(this.document, this.foil);
                BaseStair baseStair = new BaseStair(this.document, story, baseStairProperties);

                int storyIndex = AECManager.GetEnvironment(this.document).CurrentBuilding.Stories.IndexOf(story);

                Point3 location = baseStair.Transformation.Matrix.Origin;

                Brivelin.CyAEC.Elements.Stair.StairMath.StaircaseBase staircaseBase = new Brivelin.CyAEC.Elements.Stair.StairMath.StaircaseBase(baseStairProperties);

                // Step values are only suggested when the walking-line curves can be built;
                // otherwise the dialog opens with the cloned defaults unchanged.
                if (staircaseBase.CreateCurves(true, false))
                {
                    double currentStepHeight = 0;
                    int currentSteps = 0;
                    double currentGoing = 0;

                    // The stair length comes from the walking line, not the picked polygon, so a
                    // side-offset input mode still gives the length actually walked.
                    baseStairProperties.StairLength = staircaseBase.CurveWalkingLine.Lenght;

                    //  User can call this before by inserting steps or going or stepheight
                    if (Brivelin.CyAEC.Elements.Stair.StairMath.StaircaseBase.ComputeOptimumRiseToRunRatio(baseStairProperties.StairHeight,
                                                                                                    baseStairProperties.StairLength,
                                                                                                    ref currentSteps,
                                                                                                    ref currentStepHeight,
                                                                                                    ref currentGoing))
                    {
                        baseStairProperties.StairSteps = currentSteps;
                        baseStairProperties.Going = currentGoing;
                        baseStairProperties.StepHeight = currentStepHeight;
                    }
                }

                // Nothing is inserted until the user confirms; on cancel the stair built for the
                // dialog is disposed and the document is left untouched.
                if (DialogResult.OK == baseStair.ShowDialog(Application.MDIParent as IWin32Window))
                {
                    //  create text
                    TextProperties properties = new TextProperties(typeof(BStairText));
                    properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
                    // The label is created before the stair is inserted, and it is bound to the
                    // view that received the input.
                    BStairText stairText = new BStairText(this.document, baseStair, this.currentViewMap.View, properties);

                    this.document.Insert(baseStair, this.foil, this.undoText);
                    // The opening is created after the insert, so the stair already belongs to the
                    // document and its story when the aperture is cut.
                    baseStair.CreateAndInsertAperture();
                }
                else
                {
                    baseStair.Dispose();
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, so the tool stays active instead of
                // throwing into the view's event handling.
                Logging.Log(this, e);
            }
            finally
            {
                if (undoActive == true)
                    document.EnableAllViewMans(true);
            }
        }
    }
}
