#region using

using System;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;

using Brivelin.PlugIns.SolarPlants.Resources;

#endregion

namespace Brivelin.PlugIns.SolarPlants.Plants
{
    /// <summary>
    /// Polygon Werkzeug für Aussparungen im Solarfeld.
    /// </summary>
    /// <seealso cref="Brivelin.CyCore.Tools.ToolPolygon" />
    /// <seealso cref="IPolyAreaTool" />
	public class ToolPlantHolePolygon : ToolPolygon, IPolyAreaTool
	{
        /// <summary>
        /// The solar plant
        /// </summary>
	    private BaseSolarPlant solarPlant;

		#region Constructors (1) 
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolPlantHolePolygon"/> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="foil">The foil.</param>
		public ToolPlantHolePolygon(Document doc, BFoil foil)
            : base(doc, foil, Strings.strSolarPlantHoleToolName, null, ExclusiveMode.None, PolyType.Closed) 
        {
            // Holes lie on the plant's reference plane, not the working plane; OnDataReceived sets
            // a plane constraint instead.
            restrictToWorkingPlane = false;
        }
        #endregion Constructors 

        #region Methods (8) 
        /// <summary>
        /// Finishes the specified aborted.
        /// </summary>
        /// <param name="aborted">
        /// if set to <c>true</c> [aborted].
        /// </param>
        /// <returns>
        /// Tool.Result.
        /// </returns>
        public override Result Finish(bool aborted)
        {
            // The base result is only passed on when the tool was aborted. Otherwise the outcome
            // depends on whether the hole was added.
            var result = base.Finish(aborted);

            if (!aborted)
            {
                // Finish the tool only once a hole has been stored. On failure the points are
                // cleared so the user can draw again without leaving the tool.
                if (InternalSetPolygon2D())
                {
                    return Result.FinishTool;
                }
                Poly.Points.Clear();
                return Result.Success;
            }

            return result;
        }

        /// <summary>
        /// Transfers the point.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// Tool.Result.
        /// </returns>
        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);

            // A polygon that is finished but invalid falls through to Success without clearing its
            // points.
            if (result == Result.FinishTool && Poly.IsValid)
            {
                if (InternalSetPolygon2D())
                {
                    return Result.FinishTool;
                }
                Poly.Points.Clear();
                return Result.Success;
            }

            return Result.Success;
        }

        /// <summary>
        /// Called when [data received].
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        public override void OnDataReceived(Result result)
        {
            if (resultingObject is BaseSolarPlant)
            {
                solarPlant = resultingObject as BaseSolarPlant;
                // Holes are drawn in the plant's reference plane, so input points are constrained
                // to it. Any earlier constraints are discarded.
                referencePlane = solarPlant.GetRefPlane();

                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(new ToolConstraintPlane(this.referencePlane));

                this.cursor = new CursorPlantHole(this, true);
            }
            base.OnDataReceived(result);
        }

        /// <summary>
        /// Called when [key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <param name="viewMap">The view map.</param>
        /// <returns>
        /// Result.
        /// </returns>
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            var result = base.OnKeyDown(sender, e, viewMap);
            if (result == Result.FinishTool)
            {
                if (InternalSetPolygon2D())
                {
                    return Result.FinishTool;
                }
                Poly.Points.Clear();
                return Result.Success;
            }

            return result;
        }

        /// <summary>
        /// Erstellt Polygon.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Poly3.</returns>
        public Poly3 CreatePolygon(Vector3 point)
        {
            // Returns a preview copy with the current mouse point appended, or null before the
            // first click. The tool's own polygon is never changed.
            if (Poly.PointCount > 0)
            {
                Poly3 poly3 = new Poly3(Poly);
                if (point != null)
                {
                    poly3.Points.Add(new Vector3(point));
                }

                return poly3;
            }

            return null;
        }

        /// <summary>
        /// Adds a copy of the drawn polygon to the chosen solar plant as a hole.
        /// </summary>
        /// <returns><c>true</c> if the hole was added to the solar plant, <c>false</c> otherwise.</returns>
        private bool InternalSetPolygon2D()
        {
			// With no plant chosen yet there is nothing to cut into, so the caller clears the
			// points and keeps going.
			if (solarPlant == null)
			{
				return false;
			}
			// RefEbene auf null prüfen.
			if (referencePlane == null)
			{
			    referencePlane = solarPlant.GetRefPlane();
			}

		    // Works on a copy so that removing redundant points does not alter the polygon being
		    // drawn. The copy is what gets stored in the plant.
		    var polyNew = new Poly3(Poly);
		    polyNew.RemoveUnnecessaryPoints();

		    // Degenerate or self-intersecting outlines are refused before the plant is touched.
		    if (!polyNew.IsValid || polyNew.IsSelfIntersecting)
		    {
		        return false;
		    }

		    try
		    {
		        // InitializeUpdate and FinalizeUpdate enclose the change. An exception between
		        // them is logged, and the tool still reports the hole as added.
		        var initUpdateResult = solarPlant.InitializeUpdate();
                //create a copy and add it
		        solarPlant.UserPlantHoles.Add(polyNew);
		        solarPlant.UpdateSolarPlant(false, false, true, false);
		        solarPlant.FinalizeUpdate(initUpdateResult);
		        SolarPlants.ForceObjectRedraw(solarPlant);
		    }
		    catch (Exception exception)
		    {
		        Logging.Log(this, exception);
		    }
		     return true;
		}
		#endregion Methods 
	}
}
