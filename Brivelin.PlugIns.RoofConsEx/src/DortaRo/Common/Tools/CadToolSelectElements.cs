using System;
using System.Drawing;
using Brivelin.CyCore.Tools;
using DortaRo.Common.Tools;

namespace DortaRo.Common.Tools
{
    /// <summary>
    /// Tool for selecting elements at screen. 
    /// </summary>
    public class CadToolSelectElements : CadToolNestable
    {
        #region privVars
        /// <summary> Selected Items</summary>
        public Brivelin.CyCore.Collections.BaseObjectCollList selectedObj = new Brivelin.CyCore.Collections.BaseObjectCollList();

        /// <summary> Description of previous step</summary>
        public string statusText = "";

        /// <summary> The next step of tool</summary>
        public string statusTodo = "";
        #endregion privVars

        /// <summary>
        /// Constructor of ToolNestable.
        /// </summary>
        /// <param name="doc">The Document to work on.</param>
        /// <param name="foil">The Foil to work on.</param>
        /// <param name="calledTool">The Tool which has call this Tool to remain in the list.</param>
        /// <param name="undotext">The Undo text.</param>
        /// <param name="cursor">The associated Cursor.</param>
        /// <param name="selTypeList">Collection of objects of the type wich be selected.</param>
        public CadToolSelectElements(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, Brivelin.CyCore.Tools.Tool calledTool, string undotext, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Collections.TypeList selTypeList)
            : base(doc, foil, undotext, calledTool, cursor, selTypeList)
        {
            // Repeated here although the base constructor that takes a type list already sets it.
            flags = Brivelin.CyCore.Tools.Tool.ToolFlags.OPERATES_ON_VIEWMAP;
        }


        #region No overridden Methods
        /// <summary>
        /// Method for handling KeyDown events.
        /// </summary>
        /// <param name="sender">Source Object.</param>
        /// <param name="e">EventArgs.</param>
        /// <param name="viewMap">ViewMap where mouse is active.</param>
        /// <returns>User's returnvalue.</returns>
        public override Brivelin.CyCore.Tools.Tool.Result OnKeyDown(Object sender, System.Windows.Forms.KeyEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap)
        {
            // Return ends the selection and keeps the objects. Escape below clears them.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                return LeaveObject();
            }
            // Shift switches on additive selection only when more than one object may be picked.
            if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey && MultiSelect)
            {
                ShiftSelectionActive = true;
                return Tool.Result.NONE;
            }
            // Objects are deselected on screen before the list is cleared. The caller is told the
            // selection was forcibly aborted, and then the base class handles the key.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                CadTool3dUniversal.DeSelectObjects(true, this.document, this.selectedObj);
                this.selectedObj.Clear();
                if (CalledTool != null)
                {
                    CalledTool.OnDeactivate(Brivelin.CyCore.Tools.Tool.Result.FORCED_ABORT);
                }
            }
            return base.OnKeyDown(sender, e, viewMap);
        }

        /// <summary>
        /// Method for handling KeyUp events.
        /// </summary>
        /// <param name="sender">Source Object.</param>
        /// <param name="e">EventArgs.</param>
        /// <param name="viewMap">ViewMap where mouse is active.</param>
        /// <returns>User's returnvalue.</returns>
        public override Brivelin.CyCore.Tools.Tool.Result OnKeyUp(Object sender, System.Windows.Forms.KeyEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap)
        {
            // Any key release, not only Shift, ends shift selection.
            ShiftSelectionActive = false;
            return base.OnKeyUp(sender, e, viewMap);
        }

        /// <summary>
        /// Method for handling MouseClick.
        /// </summary>
        /// <param name="sender">Sending sender</param>
        /// <param name="e">EventArgs</param>
        /// <param name="viewMap">ViewMap</param>
        /// <returns>User's returnvalue</returns>
        public override Tool.Result OnMouseUp(Object sender, System.Windows.Forms.MouseEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap, System.Windows.Forms.ContextMenu contextMenu)
        {
            // The base call redraws the views. Its result is ignored, and this handler always
            // returns NONE.
            base.OnMouseUp(sender, e, viewMap, contextMenu);
            if (e.Button == System.Windows.Forms.MouseButtons.Right && contextMenu != null)
            {
                // The menu is stored before FillMenu runs, because FillMenu fills this field.
                menu = contextMenu;
                this.FillMenu();
            }
            return Tool.Result.NONE;
        }

        #endregion
        #region Overridden Methods
        /// <summary>
        /// Method for handling the leave menu entry click. Inherits an Abstract class
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Menu_ExitClick(Object sender, System.EventArgs e)
        {
            base.Menu_ExitClick(sender, e);
            // The base handler runs first, and then this tool is popped off the stack as aborted.
            this.Document.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.ABORT);
        }
        #endregion

        #region  Methods

        /// <summary>
        ///  Deselect all selected objects.
        /// </summary>
        /// <param name="updateScreen">IsThe screen to be updated.</param>
        public void DeSelectObjects(bool updateScreen)
        {
            CadTool3dUniversal.DeSelectObjects(updateScreen, document, this.selectedObj);
        }

        /// <summary>
        /// Add object to selected list.
        /// </summary>
        /// <param name="multiSelect">IsMultiselection active</param>
        /// <param name="obj">Object to add.</param>
        protected void AddSelectedObject(bool multiSelect, Brivelin.CyCore.BaseObject obj)
        {
            // The views are disabled during the update so that each select call does not redraw.
            // They are turned back on only if this call was the one that turned them off.
            bool disabled = document.DisableAllViewMans(Brivelin.CyCore.ViewManEnableToggleFlags.MAIN_VIEWMANS | Brivelin.CyCore.ViewManEnableToggleFlags.SUB_VIEWMANS);

            try
            {
                //Check if the item shall be deleted from list.
                this.DeSelectObjects(false);
                // Clicking an object that is already selected toggles it off, in any mode.
                if (this.selectedObj.IndexOf(obj) >= 0)
                {
                    this.selectedObj.Remove(obj);
                }
                    //Maximum? Replace last element with the new one!
                else if (((SelectionCount != 0) && (this.selectedObj.Count >= this.SelectionCount)) && multiSelect)
                {
                    this.selectedObj.RemoveAt(this.selectedObj.Count - 1);
                    this.selectedObj.Add(obj);
                }
                    //If the count is zero, normal property, if not, set counter active
                else if (this.SelectionCount == 0 && multiSelect)
                {
                    this.selectedObj.Add(obj);
                }
                else if (multiSelect)
                {
                    this.selectedObj.Add(obj);
                }
                else
                {
                    this.selectedObj.Clear();
                    this.selectedObj.Add(obj);
                }

                // The event fires even when the click only removed the object.
                FireOnSelectedObject(this, new ToolEventSenderArgs(obj));

                foreach (Brivelin.CyCore.BaseObject objs in this.selectedObj)
                {
                    foreach (Brivelin.CyCore.ViewMan vm in document.ViewManContainer)
                    {
                        // Set inside the view loop, so it is set once per view, which is harmless.
                        objs.IsSelected = true;
                        objs.Select(vm);
                    }
                }
            }
            finally
            {
                if (disabled)
                {
                    //Enable all viewmans
                    document.EnableAllViewMans(true);
                }
            }
        }
        #endregion Methods

        #region Override transferpoint
        /// <summary>
        /// Transfering the point to add the object.
        /// </summary>
        /// <param name="point">Transfering a Vector3</param>
        /// <returns>State</returns>
        protected override Tool.Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            DortaRo.Elements.INcElement el = SnapNcEleComponents(point);
            if (el != null)
            {
                // Stores the picked point on the element's Bough, so later steps know where the
                // element was hit.
                el.Bough.Tag = point.Clone() as Brivelin.CyMath.Vector3;

                #region Tag should be set in 3D
                // A 2D pick carries no depth. The view ray is intersected with the element's body
                // ray so that the tag becomes a 3D point.
                if (CurrentViewMap.ViewMan is Brivelin.CyCore.ViewMan2D)
                {
                    Brivelin.CyNcStruct.Lib3D.RayXYZ rayY = new Brivelin.CyNcStruct.CAM.NcPage(el.Bough,
                                                                                               Brivelin.CyNcStruct.eRefPageTyp.BODY, false).GetRay(0, 0);
                    Point pc = CurrentViewMap.WCtoDC(point);
                    Brivelin.CyMath.Ray r = (CurrentViewMap as Brivelin.CyCore.ViewMapGeo).GetViewRay(pc);
                    Brivelin.CyNcStruct.Lib3D.RayXYZ rayX = new Brivelin.CyNcStruct.Lib3D.RayXYZ(false, r.origin, r.direction);
                    Brivelin.CyMath.Vector3 v = Brivelin.CyNcStruct.Lib3D.RayXYZ.InterSectionTwoRays(rayY, rayX);
                    // When the rays do not meet, the raw 2D pick point stays as the tag.
                    if (v != null)
                    {
                        el.Bough.Tag = v;
                    }
                }
                #endregion

                // Shift decides whether the click adds to the selection or replaces it.
                AddSelectedObject(ShiftSelectionActive, el as Brivelin.CyCore.BaseObject);
            }
            return Tool.Result.NONE;
        }
        #endregion

        #region Text
        /// <summary>
        /// Sets the standard statusbar text for this tool and its current step.
        /// </summary>
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            string todoText = "";

            // An empty statusTodo means the default selection prompt is used.
            if (statusTodo.Length < 1)
            {
                todoText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusSelectElements");
            }
            else
            {
                todoText = statusTodo;
            }

            // The multi-select hint is shown for every count other than 1, in line with
            // MultiSelect.
            if (SelectionCount == 1)
            {


                Brivelin.CyCore.Application.StatusbarText = statusText + Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusSeparator") +
                                                                        todoText + Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusSpace") +
                                                                               Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusToolNextStep");
            }
            else
            {

                Brivelin.CyCore.Application.StatusbarText = statusText + Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusSeparator") +
                                                                        todoText + Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusSpace") +
                                                                        Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusToolSelectMulti") + Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusSpace") +
                                                                        Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strStatusToolNextStep");
            }
        }
        #endregion

        #region Menu

        public virtual void FillMenu()
        {

        }

        public void Menu_BarSelectionEnd(Object sender, System.EventArgs e)
        {
            // With nothing selected the menu entry does nothing, and the tool stays active.
            if (selectedObj.Count <= 0)
            {
                return;
            }

            // Are we running from a document ?
            Brivelin.CyCore.ToolStack ts = document.ToolStack;
            if (ts != null)
            {
                // Finish is called with aborted = true, so no onFinish event is raised. The pop
                // then passes FINISHED_CONTINUE with this tool as the result.
                Finish(true);
                ts.Pop(this.LeaveObject());
            }
        }
        #endregion Menu
    }
}
