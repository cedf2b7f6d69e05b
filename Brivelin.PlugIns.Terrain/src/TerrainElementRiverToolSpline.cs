using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using static Brivelin.CyCore.Application;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.MDI;
using Brivelin.CyCore.Publisher.Entity;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Dialogs;
using Brivelin.CyAEC.Events;

using static Brivelin.CyCore.Tools.Tool;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyUtil.Windows.Forms;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// TerrainElementRiverToolSpline.
    /// </summary>
    public class TerrainElementRiverToolSpline : ToolPolygon
    {
        /// <summary>
        /// Shared tool properties: the width drives the cursor and the whole waterProperties object becomes the
        /// river's properties on insert.
        /// </summary>
        TerrainElementWaterProperties waterProperties;

        /// <summary>
        /// Creates a new TerrainElementRiverToolSpline.
        /// </summary>
        /// <param name="doc">The document the tool works on.</param>
        /// <param name="foil">The root foil of the created object.</param>
        /// <param name="undoText">The text the undo command is labeled with.</param>
        /// <param name="cursor">The cursor, may be Null.</param>
        /// <param name="exclusiveMode">Tells, wheter the tool works parallel with other tools or exclusively.</param>
        public TerrainElementRiverToolSpline(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Spline)
        {
            // Find out if there is already some props for the TerrainElementWater
            waterProperties = (TerrainElementWaterProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainElementWater), 0);

            // If not then create a new props and initialize it with default values
            if (waterProperties == null)
            {
                // No stored properties exist for water elements yet, so fresh ones are built and
                // filled from the saved defaults.
                waterProperties = new TerrainElementWaterProperties(false);
                waterProperties.ReadDefaults(new CyDialogDefaultsEventArgs(waterProperties, false));
            }

            // river is spline object
            waterProperties.Style = TerrainElementWater.Style.Spline;

            // A caller-supplied cursor is kept as is; only the default path cursor follows
            // waterProperties.Width.
            if (cursor == null)
            {
                this.cursor = new CursorPathSpline(this, waterProperties.Width);
            }
        }


        /// <summary>
        /// Builds a Catmull-Rom spline through the clicked points and inserts it as a water element
        /// on the terrain foil. Needs at least two distinct points after duplicates are removed,
        /// otherwise nothing is inserted and the drawn points are discarded.
        /// </summary>
        private void InsertRiver()
        {
            // remove duplicate and used points
            Poly.RemoveDuplicates();

            if (Poly.Points.Count < 2)
            {
                Poly.Points.Clear();
                return;
            }

            // Clicked points plus one mirrored guide point at each end, so the first and last
            // segments have four control points.
            Poly3 expandedPoly3 = new Poly3();

            Poly3 polySpline3 = new Poly3();

            // Mirrors the second point through the first: with P0=(0,0) and P1=(2,0) the guide
            // point is (-2,0), keeping the start tangent in line.
            expandedPoly3.Points.Add(Poly.Points[0] + (Poly.Points[0] - Poly.Points[1]));

            expandedPoly3.Points.AddRange(Poly.Points);

            expandedPoly3.Points.Add(Poly.Points[Poly.Points.Count - 1] + (Poly.Points[Poly.Points.Count - 1] - Poly.Points[Poly.Points.Count - 2]));

            // Each segment yields 8 samples at t = 0, 0.125 ... 0.875; t = 1 is left out because
            // it equals the next segment's t = 0.
            int subdivision = 8;
            double i;
            double stepsize = 1.0 / subdivision;

            // Runs over every segment between consecutive original points: with 3 clicked points
            // the expanded list has 5, giving 2 segments and 16 spline points. The last clicked
            // point itself is never sampled.
            for (int pcount = 1; pcount < expandedPoly3.PointCount - 2; pcount++)
            {
                Vector3 point1 = expandedPoly3.Points[pcount - 1];
                Vector3 point2 = expandedPoly3.Points[pcount + 0];
                Vector3 point3 = expandedPoly3.Points[pcount + 1];
                Vector3 point4 = expandedPoly3.Points[pcount + 2];

                i = 0;
                for (int j = 0; j < subdivision; j++)
                {
                    Vector3 vP = TerrainMath.CatmullRoomInterpolate(point1, point2, point3, point4, i);

                    polySpline3.Points.Add(vP);

                    i += stepsize;
                }
            }

            // Style is set again because waterProperties is shared and may have been edited since construction.
            waterProperties.Poly = polySpline3;
            waterProperties.Style = TerrainElementWater.Style.Spline;
            TerrainElementWater tew = new TerrainElementWater(document, waterProperties);

            BEnvironment env = AECManager.GetEnvironment(document);
            document.Insert(tew, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertWater"));

            // Clearing the points lets the tool start a new river without reusing the old ones.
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

            // Inserts only when not aborted, and always reports Complete, whatever the base
            // returned.
            if (aborted == false)
            {
                InsertRiver();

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

            // The base reported the final point, so the river is inserted here.
            if (result == Result.Complete)
            {
                InsertRiver();
            }

            return result;
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);

            // A key press that completes the polygon inserts the river but keeps the tool running
            // for the next one.
            if (result == Result.Complete)
            {
                InsertRiver();

                return Result.Running;
            }

            return result;
        }

        public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            // check if the properties have changed
            if (e.DialogResult == DialogResult.OK)
            {
                // Only the default path cursor has a width to update; any other cursor is left
                // unchanged.
                CursorPathSpline cps = cursor as CursorPathSpline;

                if (cps != null)
                {
                    cps.PathWidth = waterProperties.Width;
                }
            }

        }



        /// <summary>
        /// Gets the properties associated to this tool.
        /// </summary>
        public override Brivelin.CyCore.Collections.BasePropertiesCollList Properties
        {
            // A new list each time, but it always holds the same waterProperties instance, so edits made
            // through it change the tool's properties.
            get
            {
                Brivelin.CyCore.Collections.BasePropertiesCollList bpc = new Brivelin.CyCore.Collections.BasePropertiesCollList();
                bpc.Add(waterProperties);
                return bpc;
            }
        }
    }
}
