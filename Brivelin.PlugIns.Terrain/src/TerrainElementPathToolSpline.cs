/*
 * A polyline drawing tool that turns the clicked points into a smoothed terrain path. Its
 * properties object is looked up among the application's base properties or created from defaults.
 * The tool uses it to size the preview cursor and hands it to the properties dialog through
 * Properties. Whenever the base tool reports an iteration finished, by a transferred point, a key
 * or a finish that is not aborted, PlacePath resamples the points into a dense curve, inserts the
 * path element and clears the points for the next path.
 */
using System.Collections.Generic;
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
    /// Summary-Klasse für TerrainElementPathToolSpline.
    /// </summary>
    public class TerrainElementPathToolSpline : ToolPolygon
    {
        private TerrainElementPathProperties				iProps;

		/// <summary>
		/// When no cursor is supplied, a path cursor sized to the current width is created in place
		/// of the one given to the base class.
		/// </summary>
		public TerrainElementPathToolSpline(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Polyline)
        {
			iProps = (TerrainElementPathProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementPath), 0);
			if (iProps == null)
			{
				iProps = new TerrainElementPathProperties(false);
				iProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(iProps, false));
			}
            
			if (cursor == null)
				this.cursor = new CursorPathSpline(this, iProps.Width);
        }

        
        /// <summary>
        /// Smooths the drawn points into a curve before placing it. Needs at least two distinct
        /// points after duplicates are removed; with fewer the drawn points are discarded.
        /// </summary>
        private void PlacePath()
        {
			Poly.RemoveDuplicates();
			if (Poly.Points.Count < 2)
			{
				Poly.Points.Clear();
				return;
			}

			// polyCpy holds the drawn points framed by one extra point at each end; polySpl
			// receives the samples and becomes the element's outline, so clearing Poly afterwards
			// leaves it untouched.
			Poly3 polyCpy = new Poly3();
			Poly3 polySpl = new Poly3();

			// The extra start point mirrors the second point through the first, so the first
			// segment has a neighbour before it: points (0,0,0) and (1,0,0) give (-1,0,0). The end
			// point added next is built the same way from the last two points.
			polyCpy.Points.Add(Poly.Points[0] + (Poly.Points[0] - Poly.Points[1]));
			polyCpy.Points.AddRange(Poly.Points);
			polyCpy.Points.Add(Poly.Points[Poly.Points.Count - 1] + (Poly.Points[Poly.Points.Count - 1] - Poly.Points[Poly.Points.Count - 2]));
			
			int intermTodo = 8;
			double t;
			double tstep = 1.0 / intermTodo;

			// Each i covers the segment from polyCpy[i] to polyCpy[i+1] together with its outer
			// neighbours. So n drawn points give n+2 copies, n-1 segments and 8(n-1) samples; two
			// points give one segment and eight samples.
			for (int i = 1; i < polyCpy.PointCount - 2; ++i)
			{
				Vector3 pt1 = polyCpy.Points[i - 1];
				Vector3 pt2 = polyCpy.Points[i    ];
				Vector3 pt3 = polyCpy.Points[i + 1];
				Vector3 pt4 = polyCpy.Points[i + 2];

				t = 0.0;
				// t runs 0, 0.125, ... 0.875, so each segment is sampled at its start but not at
				// its end.
				for (int j = 0; j < intermTodo; j++)
				{
					Vector3 interp = TerrainMath.CatmullRoomInterpolate(pt1, pt2, pt3, pt4, t);

					polySpl.Points.Add(interp);

					t += tstep;
				}
			}
			
			iProps.Poly = polySpl;
			TerrainElementPath tep = new TerrainElementPath(document, iProps);


			BEnvironment theEnvironment = AECManager.GetEnvironment(document);
			document.Insert(tep, theEnvironment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPath"));

			Poly.Points.Clear();
        }
        
        public override Tool.Result Finish(bool aborted)
        {
            Tool.Result res = base.Finish(aborted);
            
            if (!aborted)
            {
                // Called even when no points remain; PlacePath then finds fewer than two points
                // and only clears them.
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
                return Tool.Result.KeyHandled;
            }

            return res;
        }

		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
            {
				CursorPathSpline cursor = this.cursor as CursorPathSpline;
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
