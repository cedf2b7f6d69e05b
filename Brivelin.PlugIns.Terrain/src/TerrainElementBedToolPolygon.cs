using System.Text;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Tools.Keyboard;

using Brivelin.CyGUI.Base;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;

using Brivelin.CyMath;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Special tool for creating polygon Terrain Element Beds.
    /// </summary>
    public class TerrainElementBedToolPolygon : ToolPolygon
    {
        /// <summary>
        /// The tool's own properties object, reused for every bed this tool creates and exposed
        /// through Properties so its settings can be edited before drawing.
        /// </summary>
        TerrainElementBedProperties terrainBedPropsCopy;

        //---------------------------------------------------------------------
        /// <summary>
        /// TerrainElementBedToolPolygon constructor
        /// </summary>
        /// <param name="doc">Document for this tool</param>
        /// <param name="foil">Foil for which the tool works</param>
        /// <param name="undoText">Text which should be shown in the undo dialog if something has been changed with this tool</param> 
        /// <param name="cursor">Cursor of the tool</param>
        /// <param name="exclusiveMode">ExclusiveMode of this tool</param>
        //---------------------------------------------------------------------
        public TerrainElementBedToolPolygon(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Static)
        {
            // A null cursor makes the tool create its default cursor instead.
            if (cursor == null)
                CreateDefaultCursor(true);

            // The stored bed properties are used when they exist; otherwise a new object is filled
            // from the defaults so this field is never null after construction.
            terrainBedPropsCopy = (TerrainElementBedProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementBed), 0);
            if (terrainBedPropsCopy == null)
            {
                terrainBedPropsCopy = new TerrainElementBedProperties(false);
                terrainBedPropsCopy.ReadDefaults(new CyDialogDefaultsEventArgs(terrainBedPropsCopy, false));
            }
        }


        //---------------------------------------------------------------------
        /// <summary>
        /// Creates a new TerrainElementBed and inserts it into the document
        /// </summary>
        //---------------------------------------------------------------------
        private void CreateElement()
        {
            // Remove duplicates as the last point (mouse cursor) will definitely be a duplicate
            Poly.RemoveDuplicates();

            // The polygon is assigned to the shared properties object, so each new bed is built
            // from whatever those properties hold at this moment.
            terrainBedPropsCopy.Poly = Poly;

            TerrainElementBed newElementBed = new TerrainElementBed(document, terrainBedPropsCopy);
            BEnvironment envir = AECManager.GetEnvironment(document);
            document.Insert(newElementBed, envir.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertBed"));

            // Clearing the points lets the next polygon start empty, since the same tool instance
            // carries on drawing.
            Poly.Points.Clear();
        }



        #region Tool - Overrides


        //---------------------------------------------------------------------
        /// <summary>
        /// Finishes the polygon and draw it into the document
        /// </summary>
        /// <param name="aborted">Insertion aborted?</param>
        /// <returns>Result of Finish method</returns>
        //---------------------------------------------------------------------
        public override Tool.Result Finish(bool aborted)
        {
            // The base Finish always runs first; an aborted finish creates nothing and returns the
            // base result unchanged.
            Tool.Result result = base.Finish(aborted);

            if (!aborted)
            {
                CreateElement();
                return Tool.Result.Handled;
            }

            return result;
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// The method gets invoked when a mouse click occurs.
        /// </summary>
        /// <param name="point">Mouse cursor position</param>
        /// <returns>Tool.Result.Handled, if the value has been processed</returns>
        /// <remarks>This is a base method. Override it to work with mouse click events.</remarks>
        //--------------------------------------------------------------------------
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // A bed is created only when the base reports the click as Handled, which is taken to
            // mean the polygon is complete.
            Tool.Result r = base.TransferPoint(point);

            if (r == Tool.Result.Handled)
            {
                CreateElement();
            }

            return r;
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// The method gets invoked when a key has been pressed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Key event parameters (read-only)</param>
        /// <param name="viewMap">mapping info of view</param>
        /// <returns>Tool.Result.Handled, if the value has been processed</returns>
        /// <remarks>This is a base method. Override it to work with key events.</remarks>
        //--------------------------------------------------------------------------
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result r = base.OnKeyDown(sender, e, viewMap);

            if (r == Tool.Result.Handled)
            {
                CreateElement();
                // After a key completes the polygon, Unhandled is returned on purpose so the tool
                // exits, unlike TransferPoint which returns Handled.
                return Tool.Result.Unhandled;   // Exit Tool
            }

            return r;
        }



        //--------------------------------------------------------------------------
        /// <summary>
        /// A user-specific list of properties.
        /// </summary>
        /// <value>A BasePropertiesCollList object</value>
        //--------------------------------------------------------------------------
        public override BasePropertiesCollList Properties
        {
            get
            {
                // A new list is built on each read, but it always holds the same
                // terrainBedPropsCopy instance, so edits made through it reach the next bed
                // created.
                BasePropertiesCollList props = new BasePropertiesCollList();
                props.Add(terrainBedPropsCopy);
                return props;
            }
        }


        #endregion Tool - Overrides

    }
}
