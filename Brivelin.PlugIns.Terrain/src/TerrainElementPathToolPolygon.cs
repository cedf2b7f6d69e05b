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
using Brivelin.CyCore.Execution.Commands;
using Brivelin.CyVisu;
using Brivelin.CyGUI.Resources;


namespace Brivelin.Plugins.Terrain
{	/// <summary>
    /// Summary-Klasse für TerrainElementPathToolPolygon.
    /// </summary>
    public class TerrainElementPathToolPolygon : ToolPolygon
    {
        private TerrainElementPathProperties				iProps;

		public TerrainElementPathToolPolygon(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode) : 
            base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polyline)
        {
			// Settings come from the shared base-properties registry, so every tool of this type
			// starts from the values last used; if none are registered, a fresh set is built from
			// the stored defaults.
			iProps = (TerrainElementPathProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementPath), 0);
			if (iProps == null)
			{
				iProps = new TerrainElementPathProperties(false);
				iProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(iProps, false));
			}

			// A cursor passed by the caller is kept; only without one does the tool draw its own
			// cursor showing the current path width.
			if (cursor == null)
				this.cursor = new CursorPathPolygon(this, iProps.Width);
        }

		  
        /// <summary>
        /// Builds the path element from the points drawn so far and inserts it on the terrain
        /// object's foil as one undoable step, then empties the point list for the next path.
        /// Fewer than two distinct points make no path and are discarded.
        /// </summary>
        private void PlacePath()
        {           	
			Poly.RemoveDuplicates();
			if (Poly.Points.Count < 2)
			{
				Poly.Points.Clear();
				return;
			}
			// The properties hold the tool's own Poly object, not a copy, which is why it must be
			// built into the element before the points are cleared.
			iProps.Poly = Poly;

			TerrainElementPath tep = new TerrainElementPath(document, iProps);
			iProps.CreateDefaultMaterials();


			BEnvironment theEnvironment = AECManager.GetEnvironment(document);
			document.Insert(tep, theEnvironment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPath"));

			// Clearing only after the insert keeps the element's geometry intact and lets the next
			// iteration start from zero points.
			Poly.Points.Clear();
        }
        
        /// <summary>
        /// A finish that is not aborted places the path if points remain and reports the
        /// iteration as finished, whatever the base class returned.
        /// </summary>
        public override Tool.Result Finish(bool aborted)
        {
            Tool.Result res = base.Finish(aborted);
            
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

            if (res == Tool.Result.IterationFinished)
            {
                PlacePath();
            }

            return res;
        }
        
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result res = base.OnKeyDown(sender, e, viewMap);

            if (res == Tool.Result.IterationFinished)
            {
                PlacePath();
                // The key ended the drawing, so the path is placed here and the key reported as
                // handled.
                return Tool.Result.KeyHandled;
            }

            return res;
        }

        /// <summary>
        /// Only a dialog confirmed with OK changes the cursor width; a cancelled dialog leaves it
        /// as it was.
        /// </summary>
        public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
            {
				CursorPathPolygon cursor = this.cursor as CursorPathPolygon;
                if (cursor != null)
					cursor.PathWidth	  = iProps.Width;
            }
        }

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
