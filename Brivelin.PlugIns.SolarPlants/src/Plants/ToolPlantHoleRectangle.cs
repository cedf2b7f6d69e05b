#region using

using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;

#endregion

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	/// <summary>
	/// Rechteck Werkzeug für Aussparungen im Solarfeld.
	/// </summary>
	/// <seealso cref="Brivelin.CyCore.Tools.ToolRectangle" />
	/// <seealso cref="IPolyAreaTool" />
	public class ToolPlantHoleRectangle : ToolRectangle, IPolyAreaTool
	{
        #region Fields (2)

        /// <summary>
        /// The referenceable plane
        /// </summary>
        private Plane referenceablePlane;

        /// <summary>
        /// The solar plant
        /// </summary>
        private BaseSolarPlant solarPlant;
        #endregion Fields 
        #region Constructors (1) 

	    /// <summary>
		/// Initializes a new instance of the <see cref="ToolPlantHoleRectangle"/> class.
		/// </summary>
		/// <param name="doc">The document</param>
		/// <param name="foil">The foil</param>
	    public ToolPlantHoleRectangle(Document doc, BFoil foil)
            : base(doc, foil, Resources.Strings.strSolarPlantHoleToolName, null, Tool.ExclusiveMode.None, 2, ToolRectangle.RectType.PolyArea)
        {
            // Holes lie on the plant's reference plane, not the working plane; OnDataReceived sets
            // a plane constraint instead.
            restrictToWorkingPlane = false;
        }
		#endregion Constructors
		#region Properties (1) 
        /// <summary>
        /// Gets the reference plane.
        /// </summary>
        /// <value>
        /// The reference plane.
        /// </value>
	    public Plane ReferencePlane
        {
            get { return this.referenceablePlane; }
        }
		#endregion Properties 

		#region Methods (3) 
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

		    // Needs both corners and a selected plant. With no plant, a finished rectangle is
		    // dropped and the tool keeps running.
		    if (result == Result.FinishTool && Points.Count >= 2 && solarPlant != null)
		    {
		        if (referenceablePlane == null)
		        {
		            referenceablePlane = solarPlant.GetRefPlane();
		        }

		        // Both corners are copied into a rectangle normal to the reference plane. The
		        // plane falls back to the plant's plane if OnDataReceived did not set it.
		        var polyNew = Poly3.CreateShapeRectangular(new Vector3(Points[0]), new Vector3(Points[1]), referenceablePlane.Normal);
		        if (!polyNew.IsValid || polyNew.IsSelfIntersecting)
		        {
		            // Resetting Points and Count restarts rectangle input after an invalid shape
		            // without ending the tool.
		            Points.Clear();
		            Count = 0;
		            return Result.Success;
		        }

		        try
		        {
		            // An exception during the update is logged, but the tool still finishes as if
		            // the hole had been added.
		            var initUpdateResult = solarPlant.InitializeUpdate();
		            //create a copy and add it
		            solarPlant.UserPlantHoles.Add(polyNew);
		            solarPlant.UpdateSolarPlant(false, false, true, false);
		            solarPlant.FinalizeUpdate(initUpdateResult);
		            SolarPlants.ForceObjectRedraw(solarPlant);
		        }
		        catch (System.Exception exception)
		        {
		            Logging.Log(this, exception);
		        }

		        return Result.FinishTool;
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
				referenceablePlane = solarPlant.GetRefPlane();
                this.ToolConstraintStack.Clear();
                this.ToolConstraintStack.Push(new ToolConstraintPlane(referenceablePlane));
                // Mouse Cursor
				this.cursor = new CursorPlantHole(this, true);
            }
            base.OnDataReceived(result);
		}

		/// <summary>
        /// Erstellt Polygon.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>Ergebnis des Polygons.</returns>
		public Poly3 CreatePolygon(Vector3 point)
		{
		    // A preview exists only while exactly one corner is placed and the mouse is away from
		    // it; a zero-size rectangle gives null.
		    if (Points.Count != 1 || point == null || Points[0].NearEqual(point))
		    {
		        return null;
		    }

		    if (referenceablePlane == null)
		    {
		        // For the preview only, the XY plane is used when no plant plane is known yet.
		        referenceablePlane = Plane.planeXY;
		    }
		    return Poly3.CreateShapeRectangular(new Vector3(Points[0]), new Vector3(point), referenceablePlane.Normal);
		}

		#endregion Methods 
	}
}
