/*
 * Inserts a roof over a circular floor plan picked with two points. The first point stores the
 * center. While the cursor moves, the preview polygon is rebuilt as the center, the cursor and 32
 * points on a circle through the cursor. The second point opens RoofCircFloorForm with the default
 * roof properties, the center and that point. On OK, walls can be built along the dialog's
 * polygon, and then a roof shape is created, its geometry constructed and the walls and shape
 * inserted with an undo entry while the view managers are disabled.
 */
using DortaRo.Elements.RoofEdit;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath.Geo2D;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix;

namespace Brivelin.PlugIns.RoofConsEx.Tools
{
    public class ToolRoofCircFloor : ToolPolygon
    {
        /// <summary>
        /// These are the roof shape properties handed to the dialog, taken from the registered base
        /// properties or created fresh in the constructor.
        /// </summary>
        FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties theProp_ = null;
        /// <summary>
        /// Null until the first point is transferred; its state switches both the preview in
        /// ModifyCursorOnReplace and the branch in TransferPoint.
        /// </summary>
        Vector3 center_ = null;
        /// <summary>
        /// The angular step between circle points: 2π / 32 ≈ 0.196 rad, or 11.25°, so 32 steps make
        /// one full turn.
        /// </summary>
        double inc_ = Math.PI * 2.0 / 32.0;

        public ToolRoofCircFloor(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, ToolPolygon.PolyType polyType)
           : base(doc, foil, undoText, cursor, exclusiveMode, polyType)
        {
            // The registered properties for BaseRoofShape with index 0 are used; when none are
            // registered, a new property set is created instead.
            theProp_ = (FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties)Application.BaseProps.FindBaseProperties(
                 typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape), 0);

            if (theProp_ == null)
            {
                theProp_ = (new FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties());
            }

            // Default materials are created only when a material list exists but is empty; a null
            // list is left alone and also skips instantiating visual materials.
            if ((theProp_.Materials != null) && (theProp_.Materials.Count <= 0))
            {
                theProp_.CreateDefaultMaterials();
            }

            if (theProp_.Materials != null)
            {
                theProp_.Materials.InstantiateVisuMaterials(true);
            }

            // A default cursor is created only when the caller passes none.
            if (cursor == null)
            {
                CreateDefaultCursor(true);
            }
        }

        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            // The circle preview is drawn only after a center exists; before the first point, only
            // the base behaviour applies.
            if (center_ != null)
            {
                // The polygon is rebuilt on every cursor move: the center, then the cursor point,
                // then the 32 circle points.
                Poly.Points.Clear();
                Poly.Points.Add(center_);
                Poly.Points.Add(CurrentPoint);


                // now insert a circle with n points
                center_.z = CurrentPoint.z;
                double rad = center_.GetDistanceTo(CurrentPoint);
                Vector3 delta = CurrentPoint - center_;

                // The start angle points from the center to the cursor, so the first circle point
                // lands on the cursor. For example, center (0,0) and cursor (3,4) give rad 5 and
                // curr ≈ 0.927 rad.
                double curr = Util.Atan2(delta.y, delta.x);

                // The indices 0 to 31 give 32 distinct points; the last lies at curr + 31·inc_, so
                // the start point is not repeated.
                for (int i = 0; i < 32; i++)
                {
                    double ang = curr + i * inc_;
                    Poly.Points.Add(new Vector3(center_.x + rad * Util.Cos(ang),
                        center_.y + rad * Util.Sin(ang),
                        0.0));
                }
            }
        }


        // tool message handling 
        private static void CreateAndInsertRoof(Document doc, BFoil foil, Poly3 gc, 
            FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties prop, Brivelin.CyCore.Collections.BaseObjectCollList wallList, string undoText)
        {
            // Records whether DisableAllViewMans returned true, so finally re-enables the views
            // only in that case.
            bool enableDone = false;
            try
            {
                enableDone = doc.DisableAllViewMans(CyCore.ViewManEnableToggleFlags.UpdateViewsOnEnable);
                Brivelin.CyAEC.Model.BStory _story = CyAEC.AECManager.GetStoryFromFoil(doc, foil);

                FenviVan.MelvaTix.Elements.Roof.BaseRoofShape _shape = null;
                if (true)
                {
                    // check for override object
                    FenviVan.MelvaTix.AECEventArgs e = new FenviVan.MelvaTix.AECEventArgs(null,
                        FenviVan.MelvaTix.eAECEventArgsDescription.AECRequestOverrideObject);

                    // If any handler of the override request returns data, a BaseRoofShapeEx is
                    // built instead of a plain BaseRoofShape.
                    FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", e);
                    if (e.returnedData != null)
                    {
                        _shape = new FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx(doc, _story, gc, prop);
                    }
                    else
                    {
                        _shape = new FenviVan.MelvaTix.Elements.Roof.BaseRoofShape(doc, _story, gc, prop);
                    }
                }

                if (_shape != null)
                {
                    // The document is assigned before surfaces are rebuilt and the solid geometry
                    // is constructed, and all of this happens before the walls, the undo entry and
                    // the tree insertion.
                    _shape.Document = doc;
                    _shape.RebuildSurfaces(true);
                    _shape.FireBeforeConstructGeometrie();
                    _shape.ConstructSolidGeometryEx(true, true);
                    if (wallList != null)
                    {
                        // Only entries that are BaseWall are inserted into the foil; other objects
                        // in the list are skipped.
                        foreach (IBaseObject obj in wallList)
                        {
                            Brivelin.CyAEC.Elements.BaseWall wall = obj as Brivelin.CyAEC.Elements.BaseWall;
                            if (wall != null)
                            {
                                doc.Insert(wall, foil);
                            }
                        }
                    }

                    // The undo entry is added to the current block before the shape tree is
                    // inserted into the document.
                    _shape.AddUndoEntry(CyCore.Document.UndoMode.AddToCurrentBlock, CyCore.UndoRedo.UndoManager.UndoType.Insert);
                    _shape.InsertTreeToDocument(CyAEC.Elements.TreeArgs.defaultTreeArgs, foil, true);
                }
            }
            catch (Exception exc)
            {
                // Exceptions are logged with their stack trace and do not propagate to
                // TransferPoint.
                Logging.Log(null, exc.StackTrace, LoggingType.Error);
            }
            finally
            {
                if (enableDone == true)
                {
                    doc.EnableAllViewMans(true);
                }
            }
        }
        
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // CurrentPoint, not the point argument, is used from here on.
            base.TransferPoint(point);


            // The first transferred point only stores the center and returns NONE; the second
            // opens the dialog and returns OK whether the dialog is accepted or cancelled.
            if (center_ == null)
            {
                center_ = CurrentPoint;
            }
            else
            {
                RoofCircFloorForm pf = new RoofCircFloorForm(theProp_, center_, CurrentPoint);

                // now build a RoofShape
                if (pf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    BaseObjectCollList bl = null;
                    // Walls are built only when the dialog's checkbox is ticked; otherwise a null
                    // list tells CreateAndInsertRoof to insert no walls.
                    if (pf.chkWithWalls.Checked == true)
                    {
                        bl = CreateWalls(pf.RoofPoly);
                    }
                    // The roof uses the polygon and properties returned by the dialog.
                    CreateAndInsertRoof(document, this.foil, pf.RoofPoly, pf.Props, bl, undoText);
                }

                return Result.OK;
            }

            return Result.NONE;
        }

        private BaseObjectCollList CreateWalls(Poly3 roofPoly)
        {
            BaseObjectCollList ret = new Brivelin.CyCore.Collections.BaseObjectCollList();
            // All walls are placed at the center's height.
            double z = center_.z;

            // first get the current level
            BFoil currentfoil = CurrentViewMap.ActiveFoil;
            // The foil of the view where the tool started takes precedence over the current view's
            // active foil.
            if (StartViewMap != null)
            {
                currentfoil = StartViewMap.ActiveFoil;
            }

            // first look in, which level we are
            Brivelin.CyAEC.Model.BStory theLevel = CyAEC.AECManager.GetStoryFromFoil(document, currentfoil);

            // Without a story the method throws instead of returning an empty list.
            if (theLevel == null)
            {
                throw new CyUtil.BaseNullReferenceException("Walls cant create");
            }

            CyCore.Collections.BasePropertiesCollList WallBaseProperties =
                Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(Brivelin.CyAEC.Elements.BaseWall), 0);

            // When no wall properties are registered, default wall and layout property entries are
            // added to the list before the typed lookups below.
            if (WallBaseProperties.Count == 0)
            {
                WallBaseProperties.Add(new BaseWallProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), 0, false));
                WallBaseProperties.Add(new BaseLayoutProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), 0, false));
            }

            BaseWallProperties WallProperties = WallBaseProperties.GetTypedObject(
                typeof(BaseWallProperties)) as BaseWallProperties;

            BaseLayoutProperties LayoutProperties = WallBaseProperties.GetTypedObject(
                typeof(CyAEC.Elements.Layer.BaseLayoutProperties)) as CyAEC.Elements.Layer.BaseLayoutProperties;

            // A missing wall property set is created and filled from the configured defaults of
            // its category; layout properties below follow the same fallback.
            if (WallProperties == null)
            {
                WallProperties = new BaseWallProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), 0, true);
                CyDialogDefaultsEventArgs eWallDefault = new CyDialogDefaultsEventArgs();
                eWallDefault.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.AECProperty, WallProperties)];
                WallProperties.ReadDefaults(eWallDefault);
            }
            if (WallProperties.Materials.Count == 0)
            {
                WallProperties.CreateDefaultMaterials();
            }
            WallProperties.Materials.InstantiateVisuMaterials(true);

            if (LayoutProperties == null)
            {
                LayoutProperties = new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(Brivelin.CyAEC.Elements.BaseWall), 0, true);
                CyDialogDefaultsEventArgs eWallDefault = new CyDialogDefaultsEventArgs();
                eWallDefault.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.AECProperty, LayoutProperties)];
                LayoutProperties.ReadDefaults(eWallDefault);
            }
            LayoutProperties.Materials.InstantiateVisuMaterials(true);

            // The wall axis is offset from the roof outline by half the wall thickness; for
            // example, a thickness of 0.3 moves the edges by −0.15.
            double wallhalf = WallProperties.Thickness * 0.5;
            Poly3 wallAxis = new Poly3(roofPoly);
           
            // The first point is appended so that the closing edge from the last point back to the
            // first also gets a wall.
            wallAxis.Points.Add(roofPoly.Points[0]);
            wallAxis.MoveEdgesParallel(-wallhalf);
            wallAxis.Closed = true;

            // Each pair of consecutive points makes one wall, so PointCount points give PointCount
            // − 1 walls; for example, 33 points give 32 walls.
            for (int i = 0; i < wallAxis.PointCount - 1; i++ )
            { 
                // The points are reduced to 2D, and each wall end is then placed at the common
                // height z.
                Vector2 v1 = new Vector2(wallAxis.Points[i]);
                Vector2 v2 = new Vector2(wallAxis.Points[i + 1]);
                Brivelin.CyAEC.Elements.BaseWall wall = new CyAEC.Elements.BaseWall(document, theLevel, 
                    new Vector3(v1, z), new Vector3(v2,z), 0.0, 0.0, WallBaseProperties);
                ret.Add(wall);
            
            }
            return ret;
        }

    }
}
