/*
 * A polyline drawing tool that creates river water elements on the terrain. It shares one water
 * properties object, found among the application's base properties or made from defaults, with its
 * path cursor and the properties dialog. When the base tool ends an iteration through a
 * transferred point, a key or a finish that is not aborted, PlacePath builds the element, inserts
 * it and clears the points.
 */
using System.Data;
using System.Text;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

using Brivelin.CyAEC.Elements;

using Brivelin.CyGUI;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Cursors;

using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Resources;

namespace Brivelin.Plugins.Terrain
{	/// <summary>
    /// Summary-Klasse für TerrainElementRiverToolPolygon.
    /// </summary>
    public class TerrainElementRiverToolPolygon : ToolPolygon
    {
        private TerrainElementWaterProperties				iProps;

		public TerrainElementRiverToolPolygon(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode) : 
            base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polyline)
        {
			iProps = (TerrainElementWaterProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementWater), 0);
			if (iProps == null)
			{
				iProps = new TerrainElementWaterProperties(false);
				iProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(iProps, false));
			}

			// Style is set to river here and again in PlacePath, so the element is a river even if
			// Style on this object changed after construction.
			iProps.Style = TerrainElementWater.Style.River;

			if (cursor == null)
				this.cursor = new CursorPathPolygon(this, iProps.Width);
        }
       
        /// <summary>
        /// Creates a water element from the drawn points and inserts it on the terrain foil as one
        /// undoable step. The properties keep a reference to Poly, so the points are cleared only
        /// after the insert. Fewer than two distinct points make no river and are discarded.
        /// </summary>
        private void PlacePath()
        {            
			// Duplicates go first so that, for example, two clicks on one spot count as one point
			// and are discarded.
			Poly.RemoveDuplicates();
			if (Poly.Points.Count < 2)
			{
				Poly.Points.Clear();
				return;
			}
			iProps.Poly		= Poly;
			iProps.Style	= TerrainElementWater.Style.River;
            TerrainElementWater tep = new TerrainElementWater(document, iProps);
			
			BEnvironment theEnvironment = AECManager.GetEnvironment(document);
			document.Insert(tep, theEnvironment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertWater"));

			Poly.Points.Clear();
        }
        
        public override Tool.Result Finish(bool aborted)
        {
            Tool.Result res = base.Finish(aborted);
            
            // Any finish that is not aborted places the river if points remain and ends the iteration.
            if (!aborted)
            {
                if (Poly.Points.Count > 0)
                    PlacePath();
                return Tool.Result.IterationFinished;
            }

            return res;
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result res = base.TransferPoint(point);

            // Only a finished iteration places the river; the base result is passed on unchanged.
            if (res == Tool.Result.IterationFinished)
            {
                PlacePath();
            }

            return res;
        }
        
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result res = base.OnKeyDown(sender, e, viewMap);

            // After placing, the key is reported as handled instead of as a finished iteration.
            if (res == Tool.Result.IterationFinished)
            {
                PlacePath();
                return Tool.Result.KeyHandled;
            }

            return res;
        }

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            // Only a confirmed dialog resizes the preview; a cursor of another type, as a caller
            // may supply, is left alone.
            if (e.DialogResult == DialogResult.OK)
            {
				CursorPathPolygon cursor = this.cursor as CursorPathPolygon;
                if (cursor != null)
					cursor.PathWidth	  = iProps.Width;
            }
        }

        /// <summary>
        /// Each call returns a new list holding the one shared properties object, so dialog edits
        /// change what the next river is built from.
        /// </summary>
        public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add(iProps);	
				return list;
			}
		}   
    }
}
