/*
 * Lets the user drag a rectangle for a terrain plateau, then opens the plateau dialog and inserts
 * the result into the document's terrain. The constructor loads one plateau properties object,
 * either the shared one or a fresh one with defaults. TransferPoint stores the finished rectangle
 * in those properties before the dialog opens. Properties exposes that same object, so edits there
 * feed the next rectangle.
 */
namespace Brivelin.Plugins.Terrain {
    using System;
    using System.Data;
    using CyAEC;
    using CyAEC.Elements.Terrain;
    using CyAEC.Model;
    using CyCore;
    using CyCore.Collections;
    using CyCore.Cursors;
    using CyCore.Tools;
    using CyGUI.Base;
    using CyMath.Geo2D;
    using System.Windows.Forms;
    using CyMath;

    /// <summary>
    /// The base is built for two points of a normal rectangle, so TransferPoint only reports
    /// Finished once both corners are placed.
    /// </summary>
    public class TerrainFormPlateauToolRect : ToolRectangle {

        /// <summary>
        /// This is the shared base properties object when one exists, so rectangles drawn in
        /// sequence reuse the same settings.
        /// </summary>
        private TerrainFormPlateauProperties plateauProperties;

        public TerrainFormPlateauToolRect(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, 2, RectType.Normal)
        {
            // A tool passed no cursor still gets the default one.
            if (cursor == null)
                CreateDefaultCursor(true);

            this.plateauProperties = (TerrainFormPlateauProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormPlateau), 0);

            // With no shared plateau properties, a new object is filled from defaults without
            // reading them from file.
            if (this.plateauProperties == null) {
                this.plateauProperties = new TerrainFormPlateauProperties();
                this.plateauProperties.ReadDefaults(new CyDialogDefaultsEventArgs(this.plateauProperties, false));
            }
        }

        protected override Result TransferPoint(Vector3 point) {
            var tranfRes = base.TransferPoint(point);

            // Before the second corner is placed, nothing else happens and the base result passes
            // straight through.
            if (tranfRes == Result.Finished) {
                // The corners are normalized into a lowest corner and a positive size in either
                // drag direction, e.g. corners (5,8) and (2,3) give Rect (2,3,3,5).
                var minX = Math.Min(Points[0].x, Points[1].x);
                var minY = Math.Min(Points[0].y, Points[1].y);
                var sizeX = Math.Abs(Points[1].x - Points[0].x);
                var sizeY = Math.Abs(Points[1].y - Points[0].y);
                plateauProperties.Rect = new Rect2(minX, minY, sizeX, sizeY);

                plateauProperties.EditInDialog = true;
                var form = new TerrainFormPlateau(document, plateauProperties);
                // On cancel, nothing is inserted.
                if (form.ShowDialog() == DialogResult.OK) {

                    form.Props.EditInDialog = false;

                    // For any combine mode but Replace, the plateau form itself goes into the
                    // terrain object's foil as a single insert.
                    if (form.CombineMode != BTerrain.TerrainOp.Replace) {
                        var env = AECManager.GetEnvironment(document);
                        document.Insert(form, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPlateau"));
                    }
                    else {
                        // In Replace mode, each of the form's height points becomes its own height
                        // point object with default properties; with no height points, nothing is
                        // inserted.
                        var objSet = new BaseObjectCollList();
                        foreach (var point3 in form.HeightPoints) {
                            var hpprops = new TerrainFormHeightPointProperties(point3.Position);
                            hpprops.ReadDefaults(new CyDialogDefaultsEventArgs(hpprops, /*readFromFile:*/ false));
                            var hp = new TerrainFormHeightPoint(document, hpprops);
                            objSet.Add(hp);
                        }
                        if (objSet.Count > 0) {
                            BEnvironment env = AECManager.GetEnvironment(document);

                            // While the set is inserted, view managers are disabled and terrain
                            // updates are locked, so the terrain is not rebuilt per point. They
                            // are re-enabled only if this call reported disabling them.
                            var disableViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.Enable | ViewManEnableToggleFlags.Detail);
                            try {
                                env.Terrain.TerrainObject.LockUpdate();
                                document.Insert(objSet, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPlateau"));
                                env.Terrain.TerrainObject.UnlockUpdate();
                            }
                            finally {
                                if (disableViewMans)
                                    document.EnableAllViewMans(true);
                            }
                        }
                    }
                }
            }

            return tranfRes;
        }

        /// <summary>
        /// Each read builds a new list, but it always holds the same plateau properties object the
        /// tool edits.
        /// </summary>
        public override BasePropertiesCollList Properties {
            get {
                var props = new BasePropertiesCollList();
                props.Add(plateauProperties);

                return props;
            }
        }
    }
}
