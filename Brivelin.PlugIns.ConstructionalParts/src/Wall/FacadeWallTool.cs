/*
 * Draws facade walls with the general wall tool's point input. The two points are shifted sideways
 * by half the wall thickness in Left or Right mode, and a facade wall is built on the story of the
 * active foil. The wall is inserted either as an interim object without undo (numeric refinish) or
 * as a normal undoable insert. Default wall, layout and facade-grid properties are looked up by
 * type and filled in when missing. The grid-properties dialog is shown before the first point is
 * passed to the base tool. Facade elements are rebuilt when the tool is deactivated.
 */
using System;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Symbols;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;


namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>Short description of FacadeWallTool.</summary>
	public class FacadeWallTool : WallTool
        {
        /// <summary>
        /// Passes everything to the base tool and adds no state of its own.
        /// </summary>
        public FacadeWallTool(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode) :
            base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // Nothing.
        }

        /// <summary>
        /// Forwards the cursor type, wall type, numeric-refinish and parallel options, which the
        /// base tool stores and this class later reads.
        /// </summary>
        public FacadeWallTool(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, CursorType cursorType, WallType wallType, bool numericRefinish, bool parallel) :
            base(doc, foil, undoText, cursor, exclusiveMode, cursorType, wallType, numericRefinish, parallel)
        {
            // Nothing.
        }

        /// <summary>
        /// Builds one wall from StartPoint to the given point and inserts it. Any failure is logged
        /// and not rethrown, and view managers are re-enabled on every path.
        /// </summary>
        protected override void CreateWallAndInsert(Vector3 point)
        {
            FacadeWall newWall = null;
            bool viewManWasDisabled = this.document.DisableAllViewMans(
                ViewManEnableToggleFlags.Inform);
            try
            {
                // Both ends take the start point's height; the z of the clicked point is dropped.
                double z = StartPoint.z;
                Vector2 point1 = new Vector2(StartPoint);
                Vector2 point2 = new Vector2(point);
                //
                switch (mode)
                {
                    // Shifts both ends by half the thickness along a perpendicular, so the drawn
                    // line becomes a face of the wall, not its centre line. With thickness 0.3
                    // each end moves 0.15. Any other mode keeps the points as drawn.
                    case InputMode.Left:
                        Vector2 leftPerp = 
                            point2.Subtracted(point1).Normalized().PerpendicularedRight();
                        point1.AddToPoint(wallProps.Thickness / 2, leftPerp);
                        point2.AddToPoint(wallProps.Thickness / 2, leftPerp);
                        break;
                    case InputMode.Right:
                        Vector2 rightPerp =
                            point2.Subtracted(point1).Normalized().Perpendiculared();
                        point1.AddToPoint(wallProps.Thickness / 2, rightPerp);
                        point2.AddToPoint(wallProps.Thickness / 2, rightPerp);
                        break;
                }
                
                // The foil of the view where drawing began wins over the current one, so the wall
                // lands where the input started.
                BFoil foil = CurrentViewMap.ActiveFoil;
                if (StartViewMap != null)
                {
                    foil = StartViewMap.ActiveFoil;
                }

                BStory story = AECManager.GetStoryFromFoil(this.document, foil);
                // The exception raised here is caught below, so a missing story just logs and
                // creates no wall.
                if (story == null)
                {
                    throw new BaseNullReferenceException("No current story available!");
                }

                // Writes the story height into the shared wallProps, which stays changed for later
                // walls.
                if (wallProps.AutoHeight)
                {
                    wallProps.Height = story.Height;
                }
                
                // Assume we have a correct height !!!
                newWall = this.CreateWall(story, new Vector3(point1, z), new Vector3(point2, z));

                // Outside two-point sequenced input, walls holds only the newest wall. In
                // sequenced mode it keeps the chain.
                if (theCursorType != CursorType.TwoPointsSequenced)
                {
                    walls.Clear();
                }
                // The interim flag and the NoUndo insert go together for numeric refinish.
                if (this.numericRefinish)
                {
                    newWall.IsInterim = true;
                }
                if (this.numericRefinish)
                {
                    this.document.Insert(newWall, foil, Document.UndoMode.NoUndo);
                    // Intersect it to make it look ok.
                    BaseObjectCollList modWalls = new BaseObjectCollList();
                    // Intersects the new wall with its neighbours. Each changed wall is taken out
                    // of the views, rebuilt and put back so the display matches its new geometry.
                    CyAEC.Elements.Wall.WallIntersector.AddOneWall(newWall, this.foil, IntersectionMode.CleanGeoProps, true, false, modWalls);
                    foreach (BaseObject bobj in modWalls)
                    {
                        BaseWall bWall = (BaseWall)bobj;
                        this.document.ViewManRemove(bWall, false);
                        bWall.Rebuild(false, false);
                        this.document.ViewManInsert(bWall, false);
                    }
                }
                else
                {
                    this.document.Insert(newWall, foil, this.undoText);
                }
                walls.Add(newWall);

                // In numeric refinish the first wall of the chain is told not to intersect at its
                // start.
                if (this.numericRefinish)
                {
                    walls[0].intersectAtBeginning = false;
                }
            }
            catch (Exception ex)
            {
                // If the wall already reached the document, its undo entry and the wall itself are
                // removed. In sequenced mode the count and start point are reset so the next click
                // continues from the failed point.
                Logging.Log(this, ex);
                if ((newWall != null) &&
                    (this.document.FindBaseObjectByGuid(newWall.ObjectGuid) != null))
                {
                    this.document.DocUndoManager.RemoveOneEntry();
                    this.document.Remove(newWall, Document.UndoMode.NoUndo);
                    if (theCursorType == CursorType.TwoPointsSequenced)
                    {
                        this.count = 1;
                        this.startPoint = new Vector3(point);
                    }
                }
            }
            finally
            {
                // Only re-enables if this call was the one that disabled them.
                if (viewManWasDisabled)
                {
                    this.document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Takes the default property list for facade walls. It adds wall and layout properties if
        /// the list is empty and grid properties if they are absent, then passes the list to the
        /// new wall.
        /// </summary>
        protected virtual FacadeWall CreateWall(BStory story, Vector3 p1, Vector3 p2)
        {
            // Get default props for a facade wall.
            BasePropertiesCollList propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(
                typeof(FacadeWall), 9);
            if (propsList.Count == 0)
            {
                propsList.Add(new CyAEC.Elements.Wall.BaseWallProperties(typeof(FacadeWall),
                    9, false));
                propsList.Add(new CyAEC.Elements.Layer.BaseLayoutProperties(typeof(FacadeWall),
                    9, false));
            }
            if (propsList.GetTypedObject(typeof(CyAEC.Elements.Wall.FacadeGrid.FacadeWallGridProperties)) == null)
            {
                propsList.Add(new CyAEC.Elements.Wall.FacadeGrid.FacadeWallGridProperties(typeof(FacadeWall),
                    9));
            }
            return new FacadeWall(this.document, story, p1, p2, 0, 0, propsList);
        }

        /// <summary>
        /// A guide-line cursor when guideLine is set, otherwise the plain wall cursor.
        /// </summary>
        protected override void CreateCursor(bool guideLine)
        {
            if (guideLine)
            {
                this.cursor = new WallGuideLineCursor(this);
            }
            else
            {
                this.cursor = new WallCursor(this);
            }
        }

        /// <summary>
        /// Sets wallProps and layoutProps from the facade-wall defaults and adds that list to the
        /// tool's Properties. Unlike CreateWall, this does not add grid properties. The wallType
        /// argument is not used here, and the cursor is always a WallCursor.
        /// </summary>
        protected override void CreatePropertiesAndCursor(WallType wallType)
        {
            // Get default props for a facade wall.
            BasePropertiesCollList propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(
                typeof(FacadeWall), 9);
            if (propsList.Count == 0)
            {
                propsList.Add(new CyAEC.Elements.Wall.BaseWallProperties(typeof(FacadeWall),
                    9, false));
                propsList.Add(new CyAEC.Elements.Layer.BaseLayoutProperties(typeof(FacadeWall),
                    9, false));
            }

            wallProps = propsList.GetTypedObject(typeof(CyAEC.Elements.Wall.BaseWallProperties)) as CyAEC.Elements.Wall.BaseWallProperties;
            layoutProps = propsList.GetTypedObject(typeof(CyAEC.Elements.Layer.BaseLayoutProperties)) as CyAEC.Elements.Layer.BaseLayoutProperties;

            // A replacement object made here reads its values from the document's configuration
            // category. It is not added to propsList.
            if (wallProps == null)
            {
                this.wallProps = new CyAEC.Elements.Wall.BaseWallProperties(typeof(FacadeWall),
                    9, true);
                CyDialogDefaultsEventArgs e = new CyDialogDefaultsEventArgs();
                e.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(
                    CyUtil.Configuration.CyConfigCategoryType.Document, wallProps)];
                this.wallProps.ReadDefaults(e);
            }
            // Default materials are created only when none exist; visual materials are then
            // instantiated in both cases.
            if (wallProps.Materials.Count == 0)
            {
                this.wallProps.CreateDefaultMaterials();
            }
            this.wallProps.Materials.InstantiateVisuMaterials(true);

            if (this.layoutProps == null)
            {
                this.layoutProps = new CyAEC.Elements.Layer.BaseLayoutProperties(typeof(FacadeWall),
                    9, true);
                CyDialogDefaultsEventArgs e = new CyDialogDefaultsEventArgs();
                e.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(
                    CyUtil.Configuration.CyConfigCategoryType.Document, layoutProps)];
                this.layoutProps.ReadDefaults(e);
            }
            this.layoutProps.Materials.InstantiateVisuMaterials(true);

            this.Properties.AddRange(propsList);

            this.cursor = new WallCursor(this);
        }

        /// <summary>
        /// The base tool finishes first. Facade elements are rebuilt only when the tool's exact
        /// type is FacadeWallTool, so subclasses skip this step.
        /// </summary>
        public override void OnDeactivate(Result result)
        {
            base.OnDeactivate(result);
            // Rebuild the facade elements
            if (this.GetType() == typeof(FacadeWallTool))
            {
                CyAEC.Elements.Wall.FacadeGrid.FacadeManager.BuildFacadeElements(
                    this.document, true);
            }
        }

        /// <summary>
        /// When Count is 0, before the base tool takes the first point, the grid dialog is shown.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (Count == 0)
            {
                this.ShowPropertiesDialog();
            }
            return base.TransferPoint(point);
        }

        /// <summary>
        /// Shows the dialog of the facade-grid properties from the default list. Nothing is shown
        /// if the list holds none.
        /// </summary>
        protected virtual void ShowPropertiesDialog()
        {
            // Get properties for dialog.
            BasePropertiesCollList propsList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(
                typeof(FacadeWall), 9);
            CyAEC.Elements.Wall.FacadeGrid.FacadeWallGridProperties props =
                propsList.GetTypedObject(typeof(CyAEC.Elements.Wall.FacadeGrid.FacadeWallGridProperties))
                    as CyAEC.Elements.Wall.FacadeGrid.FacadeWallGridProperties;

            if (props != null)
            {
                props.ShowDialog();
            }
        }
    }
}
