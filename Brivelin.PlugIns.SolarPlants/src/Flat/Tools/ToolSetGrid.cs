using System;

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.PlugIns.SolarPlants.Flat.Cursors;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    /// <summary>
    /// Tool that first picks a solar area and then sets the grid origin and its X and Y directions
    /// with a second point.
    /// </summary>
    public class ToolSetGrid : ToolOnePoint
	{
		#region background info elements

		/// <summary>
		/// The reference plane
		/// </summary>
		protected Plane referencePlane;

		/// <summary>
		/// The reference area
		/// </summary>
		protected BaseSolarArea referenceArea;

		#endregion

		#region the grid definition

		/// <summary>
		/// The rotational angle of the grid in radian.
		/// </summary>
		private double angle = 0.0;

		/// <summary>
		/// If this value is true every physical panel row will be rotated so its long direction is parallel
		/// to the world Y axis. If it is false all Modules will be positioned so the each row's long direction 
		/// runs parallel to the default Y axis of the grid.
		/// </summary>
		private Boolean defaultDirY = false;

		/// <summary>
		/// The auto detect
		/// </summary>
		private Boolean autoDetect = true;

		/// <summary>
		/// Whether the existing systems are removed.
		/// </summary>
		private Boolean bRemoveExistSystems = true;

		/// <summary>
		/// The position where the left bottom corner of the grid will be placed.
		/// </summary>
		private readonly Vector3 pos = new Vector3();

		/// <summary>
		/// The default x direction of the grid.
		/// </summary>
		private Vector3 dirX = new Vector3(Vector3.unitX);

		/// <summary>
		/// The default y direction of the grid.
		/// </summary>
		private Vector3 dirY = new Vector3(Vector3.unitY);

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolSetGrid"/> class.
		/// </summary>
		/// <param name="doc">The Document.</param>
		public ToolSetGrid(Document doc, BFoil foil)
			: base(doc, foil, Resources.Strings.strToolSetGrid, null, ExclusiveMode.LastNodeExclusive)
		{
			restrictToWorkingPlane = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolSetGrid"/> class.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <param name="undoText">The undo text.</param>
		public ToolSetGrid(Document doc, BFoil foil, String undoText)
			: base(doc, foil, undoText, null, ExclusiveMode.LastNodeExclusive)
		{
			restrictToWorkingPlane = false;
		}

		/// <summary>
		/// Gets the reference plane.
		/// </summary>
		/// <value>The reference plane.</value>
		public Plane ReferencePlane
		{
			get { return referencePlane; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [auto detect].
		/// </summary>
		/// <value><c>true</c> if [auto detect]; otherwise, <c>false</c>.</value>
		public bool AutoDetect
		{
			get { return this.autoDetect; }
			set { this.autoDetect = value; }
		}

		/// <summary>
		/// Gets or sets the angle.
		/// </summary>
		/// <value>The angle.</value>
		public double Angle
		{
			get { return this.angle; }
			set { this.angle = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [default dir Y].
		/// </summary>
		/// <value><c>true</c> if [default dir Y]; otherwise, <c>false</c>.</value>
		public bool DefaultDirY
		{
			get { return this.defaultDirY; }
			set { this.defaultDirY = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [remove existing systems].
		/// </summary>
		/// <value><c>true</c> if [remove existing systems]; otherwise, <c>false</c>.</value>
		public bool RemoveExistingSystems
		{
			get { return this.bRemoveExistSystems; }
			set { this.bRemoveExistSystems = value; }
		}

		/// <summary>
		/// Gets the pos.
		/// </summary>
		/// <value>The pos.</value>
		public Vector3 Pos
		{
			get { return pos; }
		}

		/// <summary>
		/// Gets the dir X.
		/// </summary>
		/// <value>The dir X.</value>
		public Vector3 DirX
		{
			get { return this.dirX; }
		}

		/// <summary>
		/// Gets the dir Y.
		/// </summary>
		/// <value>The dir Y.</value>
		public Vector3 DirY
		{
			get { return this.dirY; }
		}
		
		/// <summary>
		/// Before this will be called the cursor will be replaced with the cursor fo the new viewport. 
		/// In this case the background info of the grid will be updated. 
		/// </summary>
		/// <param name="viewMap">The view map.</param>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			base.ModifyCursorOnReplace(viewMap);

			// Background info is updated only for the first updated view map, so pos and
			// directions follow the cursor once per update.
			if (viewMap != document.FirstUpdatViewMap)
			{
				return;
			}

			this.UpdateBackgroundInfo(); 
		}

		
		/// <summary>
		/// Handles the given point
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns></returns>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Without a picked area there is no plane to place the grid on, so the creation is
			// cancelled.
			if (this.referencePlane == null || referenceArea == null)
			{
				return Result.CreationCanceled;
			}

			bool reActivate = referenceArea.InitializeUpdate();
			try
			{
				referenceArea.Props.DefaultDirY = defaultDirY;
				if (bRemoveExistSystems == true) 
				{
					// Optionally drops the existing module systems before the grid is
					// reinitialised with the new origin and directions.
					this.referenceArea.Props.Grid.Systems.Clear();
				}
				this.referenceArea.Props.Grid.Initialize(this.referencePlane, this.pos, this.dirX, this.dirY);
			}
			catch (Exception exception)
			{
				Logging.Log(this, exception);
			}
			finally
			{
				this.referenceArea.FinalizeUpdate(reActivate);
				// Runs in finally, so the solar widget is refreshed even when initialising the
				// grid fails.
				SolarPlants.UpdateSolarWidget(Application.ActiveDocument);
			}

			return Result.Data;
		}

		public override void OnDataReceived(Tool.Result result)
		{
			if (this.resultingObject is BaseSolarArea)
			{
				this.referenceArea = this.resultingObject as BaseSolarArea;
				this.referencePlane = this.referenceArea.Props.Contour.GetPolygonPlane();

				// The outer contour is made counter-clockwise and the plane recomputed, so the
				// plane normal follows the reversed winding used for dirY below.
				if (this.referenceArea.Props.Contour[0].Winding == Util.WindingRule.Clockwise)
				{
					this.referenceArea.Props.Contour[0].Revert();
					this.referencePlane = this.referenceArea.Props.Contour.GetPolygonPlane();
				}

				// After the area is picked, later points are constrained to its plane and the grid
				// cursor is shown.
				this.ToolConstraintStack.Clear();
				this.ToolConstraintStack.Push(new ToolConstraintPlane(this.referencePlane));

				this.cursor = new CursorGrid(this, true);
			}

			base.OnDataReceived(result);
		}

		/// <summary>
		/// Updates the background infos. These are the grid properties first from the toolproperties, if there are no properties set for
		/// the tool itself it gets the default grid properties from the object its being project pint on.
		/// </summary>
		private void UpdateBackgroundInfo()
		{
			if (this.referenceArea == null || this.referencePlane == null)
			{
				return;
			}

			try
			{
				if (this.autoDetect == true)
				{
					// Auto detect snaps to the nearest outer contour vertex, only while the cursor
					// is inside the outer contour; outside it the last values stay.
					if (this.referenceArea.Props.Contour[0].IsPointInside(this.currentPoint) == true)
					{
						Vector3List c3 = this.referenceArea.Props.Contour[0].Points;

						Vector3 v3Ref = c3.GetNearestPoint(this.currentPoint);
						this.pos.CopyValuesFrom(v3Ref);

						int iRef, iRefPlus1, iRefMinus1;
						iRef = c3.IndexOf(v3Ref);
						// Neighbour indices wrap around; with 4 points and iRef 0, the next is 1
						// and the previous is 3.
						iRefPlus1 = (iRef + 1) % c3.Count;
						iRefMinus1 = iRef <= 0 ? c3.Count - 1 : iRef - 1;

						// The grid axes run along the two edges meeting at the snapped corner.
						this.dirX = c3[iRefPlus1] - c3[iRef];
						this.dirY = c3[iRefMinus1] - c3[iRef];

						this.dirX.Normalize();
						this.dirY.Normalize();
					}
				}
				else
				{
					this.pos.CopyValuesFrom(this.currentPoint);
					// Inverting the plane's inverse matrix gives the plane-to-world transform that
					// maps the rotated X axis onto the plane.
					Matrix4 v = this.referencePlane.CreateInverseMatrix().Inverse();
					this.dirX = new Vector3(Vector3.unitX);
					this.dirX.Rotate(Vector3.zeroVector, Vector3.unitZ, this.angle);
					this.dirX.Transform(v);
					this.dirX.Normalize();

					// dirY is perpendicular to dirX within the plane; the inversion flips the
					// cross product's direction.
					this.dirY = this.dirX.CrossProduct(this.referencePlane.Normal);
					this.dirY.Invert();
					this.dirY.Normalize();
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
	}
}
