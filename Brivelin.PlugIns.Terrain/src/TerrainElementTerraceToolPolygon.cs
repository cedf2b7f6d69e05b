using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Events;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using static Brivelin.CyCore.Application;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.MDI;
using Brivelin.CyCore.Publisher.Entity;
using Brivelin.CyCore.Tools;
using static Brivelin.CyCore.Tools.Tool;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil.Windows.Forms;
using Brivelin.CyAEC;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// TerrainElementTerraceToolPolygon.
    /// </summary>
    public class TerrainElementTerraceToolPolygon : ToolPolygon
    {
        /// <summary>
        /// Shared terrace properties; on insert they are handed to the new element together with
        /// the drawn outline.
        /// </summary>
        TerrainElementTerraceProperties terraceProperties;

        /// <summary>
        /// Creates a new TerrainElementTerraceToolPolygon.
        /// </summary>
        /// <param name="doc">The document the tool works on.</param>
        /// <param name="foil">The root foil of the created object.</param>
        /// <param name="undoText">The text the undo command is labeled with.</param>
        /// <param name="cursor">The cursor, may be Null.</param>
        /// <param name="exclusiveMode">Tells, wheter the tool works parallel with other tools or exclusively.</param>
        public TerrainElementTerraceToolPolygon(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            Brivelin.CyCore.Tools.Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polygon)
        {
            // Only a missing cursor is replaced by the default one.
            if (cursor == null)
            {
                CreateDefaultCursor(true);
            }

            // Find out if there is already some props for the TerrainElementTerrace
            terraceProperties = (TerrainElementTerraceProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementTerrace), 0);

            // If not then create a new props and initialize it with default values
            if (terraceProperties == null)
            {
                // No stored terrace properties exist yet, so new ones are built from the saved
                // defaults.
                terraceProperties = new TerrainElementTerraceProperties(false);
                terraceProperties.ReadDefaults(new CyDialogDefaultsEventArgs(terraceProperties, false));
            }
        }


        /// <summary>
        /// Inserts the drawn polygon as a terrace on the terrain foil and empties the point list
        /// for the next outline.
        /// </summary>
        private void InsertTerrace()
        {
            Poly.RemoveDuplicates();

            // terraceProperties.Poly is set to the tool's own Poly object, and Points.Clear below runs on that
            // same object.
            terraceProperties.Poly = Poly;

            TerrainElementTerrace te = new TerrainElementTerrace(document, terraceProperties);
            BEnvironment env = AECManager.GetEnvironment(document);
            document.Insert(te, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertTerrace"));

            Poly.Points.Clear();

        }


        /// <summary>
        /// Finishes the tool. This will be called whenever the tool is not used anymore,
        /// no matter wheter the operation was successful or not.
        /// </summary>
        /// <param name="aborted">If this parameters is True the operations was aborted,
        /// that is, the undo command has to reverse all done actions.</param>
        /// <returns>Returns the result if the operation was successful.</returns>
        public override Result Finish(bool aborted)
        {
            Result result = base.Finish(aborted);

            // A non-aborted finish inserts only when points remain, since an insert from
            // TransferPoint or OnKeyDown has already emptied the point list.
            if (aborted == false)
            {
                if (Poly.Points.Count > 0)
                    InsertTerrace();

                return Result.Complete;
            }

            return result;
        }


        /// <summary>
        /// Called whenever the tool transfers a point. In case of a lastpoint the
        /// runtype of the tool will call Finish automatically.
        /// </summary>
        /// <param name="point">The transfered point.</param>
        /// <returns>Result.Running if proceeding, Result.Complete of finishing.</returns>
        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);

            // The base reported the closing point, so the terrace is inserted at once.
            if (result == Result.Complete)
            {
                InsertTerrace();
            }

            return result;
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);

            // Completing by key inserts the terrace but returns Running so further terraces can be
            // drawn.
            if (result == Result.Complete)
            {
                InsertTerrace();

                return Result.Running;
            }

            return result;
        }

        /// <summary>
        /// Gets the properties associated to this tool.
        /// </summary>
        public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties
        {
            // Always exposes the one shared terraceProperties, so the properties dialog edits what the next
            // insert will use.
            get
            {
                Brivelin.CyCore.Collections.BasePropertiesCollList bpc = new Brivelin.CyCore.Collections.BasePropertiesCollList();
                bpc.Add(terraceProperties);
                return bpc;
            }
        }
    }
}
