using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Application = Brivelin.CyCore.Application;
using BFoil = Brivelin.CyCore.BFoil;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Draws a spline outline of clicked points. Whichever way drawing completes without aborting,
    /// the properties dialog opens and the hill is inserted if it is confirmed.
    /// </summary>
    public class TerrainFormHeightLineToolPolygon : ToolPolygon
    {
        private readonly TerrainFormHeightLineProperties props;

        public TerrainFormHeightLineToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Spline)
        {
            // The Catmull-Rom spline cursor is used only when the caller passes no cursor.
            if (cursor == null)
                this.cursor = new CursorCatmullRoomSpline(this);
            // Reuses the registered properties for TerrainFormHeightLine when present, so this
            // instance may be shared. A new one is filled from defaults otherwise.
            props = (TerrainFormHeightLineProperties)Application.BaseProps.FindBaseProperties(typeof(TerrainFormHeightLine), 0);
            if (props == null)
            {
                props = new TerrainFormHeightLineProperties(new Vector3List());
                props.ReadDefaults(new CyDialogDefaultsEventArgs(props, false));
            }
        }

        private void InsertHill()
        {
            // Duplicates are removed before copying, so the hill never receives repeated vertices
            // from the tool.
            Poly.RemoveDuplicates();

            // AddRange appends, so props.Points must be empty on entry. The end of this method
            // ensures that on every path.
            props.Points.AddRange(Poly.Points);

            var bl = new TerrainFormHeightLine(document, props);
            if (bl.ShowDialog() == DialogResult.OK)
            {
                var aecEnvironment = AECManager.GetEnvironment(document);

                // The hill goes onto the terrain object's foil, not onto the tool's foil.
                document.Insert(bl, aecEnvironment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));

                // Clearing this was a fix for #4430:
                // When a hill was aborted (which cleared the internal collection) leaving the
                // hill dialog remaining, OK'ing it would insert an uninitialized hill
                Poly.Points.Clear();
            }

            // This is a fix for #4341:
            // Drawing a hill with a duplicate last point in the properties (not the tool) and then aborting,
            // would cause a second hill which was previously drawn on the document to get the same extended point as well
            // Most likely due to the fact that the property values of the first hill were still refering to the properties of the second hill 
            props.Points.Clear();
        }


        /// <summary>
        /// An aborted drawing returns the base result and inserts nothing. Otherwise the result is
        /// always OK, even when the dialog is cancelled.
        /// </summary>
        public override Result Finish(bool aborted)
        {
            var res = base.Finish(aborted);
            if (!aborted)
            {
                // A point or key that completed the line has inserted it and cleared the points.
                if (Poly.Points.Count > 0)
                    InsertHill();
                return Result.OK;
            }
            return res;
        }


        protected override Result TransferPoint(Vector3 point)
        {
            var res = base.TransferPoint(point);

            if (res == Result.OK_FinishNow)
            {
                InsertHill();
                return Result.OK;
            }
            return res;
        }


        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            var res = base.OnKeyDown(sender, e, viewMap);
            if (res == Result.OK_FinishNow)
            {
                InsertHill();
                return Result.OK;
            }
            return res;
        }


        /// <summary>
        /// Exposes the same props instance the next hill is built from.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                var properties = new BasePropertiesCollList();
                properties.Add(props);
                return properties;
            }
        }
    }
}
