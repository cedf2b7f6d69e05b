/*
 * A drawing tool that takes two picked points as opposite corners of a rectangle, stores that
 * rectangle on the hill properties and opens the hill dialog. If the dialog returns OK, it inserts
 * either the hill itself or, for an Add combine mode, a set of height points built from the hill's
 * HeightPoints. The constructor loads the shared hill properties (or fresh defaults), and
 * TransferPoint acts only once the base tool reports the last point. Properties exposes the same
 * properties object that the hill is built from.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore.Tools;

namespace Brivelin.Plugins.Terrain
{
    public class TerrainFormHillToolRect : ToolRectangle
    {
        // Data objects
        private TerrainFormHillProperties terrHillProps = null;

        public TerrainFormHillToolRect(Document doc, BFoil foil, string undoText,Cursor cursor,Tool.ExclusiveMode exclusiveMode) : base( doc, foil, undoText, cursor, exclusiveMode, 2, RectType.Poly2Pts)
        {
            if (cursor == null)
                CreateDefaultCursor(true);

            // Reuses hill properties already registered for TerrainFormHill; only when none are
            // found is a new object created and filled from its defaults.
            terrHillProps = (TerrainFormHillProperties)Application.BaseProps.FindBaseProperties(typeof(TerrainFormHill));
            if (terrHillProps == null)
            {
                terrHillProps = new TerrainFormHillProperties();
                terrHillProps.ReadDefaults( new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(terrHillProps, false));
            }
        }

        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            // The base tool records the point; only a LastPoint result means both entries of
            // Points are set.
            Result result = base.TransferPoint (point);
            if (result == Result.LastPoint)
            {
                // Build the hill shaper props
                double xmin = Math.Min(this.Points[0].x, this.Points[1].x);
                double ymin = Math.Min(this.Points[0].y, this.Points[1].y);
                // Corners may be picked in any order: points (5,2) and (1,6) give Rect2(1, 2, 4,
                // 4), with non-negative width and height.
                double xdiff = Math.Abs(this.Points[1].x - this.Points[0].x);
                double ydiff = Math.Abs(this.Points[1].y - this.Points[0].y);

                terrHillProps.Rect = new Brivelin.CyMath.Geo2D.Rect2( xmin, ymin, xdiff, ydiff);

                terrHillProps.EditInDialog = true; // Because we want the properties
                TerrainFormHill hill = new TerrainFormHill(document, terrHillProps);
                // If the dialog is cancelled, nothing is inserted, though the properties keep the
                // new rectangle.
                if (hill.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    hill.Props.EditInDialog = false; // But not anymore

                    // Insert the hill shaper
                    if (hill.CombineMode != Brivelin.CyAEC.Model.BTerrain.TerrainOp.Add)
                    {
                        Brivelin.CyAEC.Model.BEnvironment env = Brivelin.CyAEC.AECManager.GetEnvironment(document);
                        document.Insert(hill, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));
                    }
                    else
                    {
                        // Create a set of height points for an add operation
                        BaseObjectCollList cell = new BaseObjectCollList();
                        // Each height point gets its own properties at that position, filled from
                        // defaults rather than copied from the hill.
                        foreach (Brivelin.CyMath.Vertex3 hPt in hill.HeightPoints)
                        {
                            TerrainFormHeightPointProperties heightProps = new TerrainFormHeightPointProperties(hPt.Position);
                            heightProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(heightProps, false));
                            TerrainFormHeightPoint heightPoint = new TerrainFormHeightPoint(document, heightProps);
                            cell.Add(heightPoint);
                        }
                        // With no height points, nothing is inserted and the view managers are
                        // left untouched.
                        if (cell.Count > 0)
                        {
                            Brivelin.CyAEC.Model.BEnvironment env = Brivelin.CyAEC.AECManager.GetEnvironment(document);
                            // All view managers except interactive ones are switched off while the
                            // points are inserted; the returned flag decides whether the finally
                            // block switches them back on.
                            bool refreshed = document.DisableAllViewMans(ViewManEnableToggleFlags.All & ~ViewManEnableToggleFlags.Interactive);

                            try
                            {
                                // LockUpdate and UnlockUpdate bracket the insertion of the whole
                                // set of height points.
                                env.Terrain.TerrainObject.LockUpdate();

                                // Insert into the design
                                document.Insert(cell, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));

                                env.Terrain.TerrainObject.UnlockUpdate();
                            }
                            finally
                            {
                                if (refreshed)
                                    document.EnableAllViewMans(true);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a collection of properties relating to the tool
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                // Each read builds a new list, but it holds the same properties instance the tool
                // uses, so edits to it reach the next hill.
                BasePropertiesCollList ret = new BasePropertiesCollList();

                ret.Add(terrHillProps);

                return ret;
            }
        }
	}
}
