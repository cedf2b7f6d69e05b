#region File Description

/// 
///  													File: HoleToolRectangle.cs
///  
///  					System: Constructional Parts
///  		


#endregion File Description


namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	using System;
	using System.Windows.Forms;
	using CyAEC.Elements;
	using CyAEC.Elements.Openings;
	using CyCore;
	using CyCore.Cursors;
	using CyCore.Tools;
	using CyMath;
	using CyMath.Geo2D;
	using CyMath.Geo3D;
	using CyUtil;
	using CyCore.Collections;
	using Application = CyCore.Application;
	using Cursor = CyCore.Cursors.Cursor;


	#region HoleToolRectangle

	/// <summary>
	/// <b> Tool for inserting holes (base class of hole tools, rectangle). </b><p></p>
	///	</summary>
	public class HoleToolRectangle : ToolRectangle, IHoleTool
	{
		#region Private Members

		/// <summary>
		/// The hole type.
		/// </summary>
		readonly HoleType holeType;

		/// <summary>
		/// The props list.
		/// </summary>
		readonly BasePropertiesCollList propsList;

		/// <summary>
		/// The insertion object.
		/// </summary>
		BConstructionalElement insertionObject;

		/// <summary>
		/// The current insertion object.
		/// </summary>
		BConstructionalElement currentInsertionObject;
	
		#endregion Private Members


		#region Constructor / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="HoleToolRectangle"/> class.
		/// </summary>
		/// 
		/// <param name="doc">
		/// The document.
		/// </param>
		/// <param name="foil">
		/// The foil.
		/// </param>
		/// <param name="undoText">
		/// The undo txt.
		/// </param>
		/// <param name="cursor">
		/// The cursor.
		/// </param>
		/// <param name="exclusiveMode">
		/// The movement toggle.
		/// </param>
		/// <param name="holeType">
		/// Type of the hole.
		/// </param>
		public HoleToolRectangle (Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode,
			HoleType holeType)
			: base(doc, foil, undoText, cursor, exclusiveMode, 2, RectType.XZVertical)
		{
			// Holes in walls lie on vertical planes, so points are not held to the horizontal
			// working plane.
			this.restrictToWorkingPlane = false;
			this.holeType = holeType;
			
			switch (holeType)
			{
				case HoleType.Wall:
					EnsureVisibiliy (Application.ActiveView, typeof (BaseWall));
					break;

				case HoleType.Ceiling:
					EnsureVisibiliy (Application.ActiveView, typeof (BaseCeiling));
					break;
			}

			this.ToolConstraintStack.Push (new HoleToolConstraint (holeType));

			this.propsList = Application.BaseProps.FindBasePropertiesList (typeof (BaseHole), ( int )holeType);
			// This fallback is always built as a ceiling property set, even for a wall tool. It is
			// added to the shared list returned by FindBasePropertiesList.
			if (this.propsList.Count == 0)
			{
				Logging.Log (this, "HoleToolRectangle", "No base properties registered!", LoggingType.Warning);
				this.propsList.Add (new BaseHoleProperties (HoleType.Ceiling));
			}

			this.insertionObject = null;
			this.currentInsertionObject = null;
			if (cursor == null)
			{
				CreateDefaultCursor (true);
			}
		}
			
		#endregion Constructor / Destructor


		#region Public Properties

		/// <summary>
		/// Gets output properties of the tool.
		/// </summary>
		/// 
		/// <value>
		/// Predefined properties, as defined in constructor.
		/// </value>
		public override BasePropertiesCollList Properties
		{
			get
			{
				return this.propsList;
			}
		}

		#endregion Public Properties



		#region Protected Methods

		/// <summary>
		/// <b> Applies the given point as valid foil point. </b><p></p>
		/// </summary>
		/// 
		/// <param name="point">
		/// New foil point.
		/// </param>
		/// 
		/// <returns>
		/// Current tool result
		/// </returns>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// Only the first corner has to hit an element. The second corner may fall anywhere.
			if ((this.Count == 0)	&& (currentInsertionObject == null))
			{
				MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgHoleWithoutInsertionObject"),
					ResourceHelper.GetString("strHoleHowRect"), MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return Tool.Result.Continue;
			}
			if (this.Count == 0)
			{
				this.insertionObject = currentInsertionObject;
			}

			Tool.Result rslt;

			rslt = base.TransferPoint(point);

			if (rslt == Tool.Result.Finished)
			{
				// The captured element is taken from the first corner only. It is checked once more
				// before the hole is created.
				if (this.insertionObject == null)
				{
					MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgHoleWithoutInsertionObject"),
						ResourceHelper.GetString("strHoleHowRect"), MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					this.Points.Clear();
					this.Count = 0;
					return Tool.Result.Continue;
				}

				BaseCeiling ceilingObject = null;
				BaseWall wallObject = null;

				switch (this.holeType)
				{
					case HoleType.Ceiling:
						ceilingObject = this.insertionObject as BaseCeiling;
						break;

					case HoleType.Wall:
						wallObject = this.insertionObject as BaseWall;
						break;
				}

				BBox2 bbox = null;
				if (ceilingObject != null)
				{
					// For ceilings the rectangle is taken in plan, using x and y of both corners.
					bbox = new BBox2 (this.Points[0].x, this.Points[0].y,
						this.Points[1].x, this.Points[1].y);
				}

				if (wallObject != null)
				{
					// For walls the width is the horizontal distance between the corners, measured
					// at a common height. The height is their z difference. Example: corners
					// (0,0,1) and (3,4,3) give width 5 and height 2.
					Vector3 refPoint = new Vector3 (Points[0]);
					refPoint.z = Points[1].z;
					bbox = new BBox2 (new Vector2 (), new Vector2 (refPoint.GetDistanceTo (Points[1]),
						CyMath.Util.Abs (Points[0].z - Points[1].z)));
				}

				// A rectangle rejected by size validation, or made for an element that does not
				// match holeType, is discarded and the tool restarts.
				if (bbox == null || !bbox.UserValidation(BBox2.UserValidationFlags.Size, true))
				{
					Points.Clear();
					Count = 0;
					return Tool.Result.Continue;
				}

				Plane viewPlane = null;
				ViewMan2D vMan2D = currentViewMap.ViewMan as ViewMan2D;
				if (vMan2D != null)
				{
					viewPlane = vMan2D.ViewPlane;
				}

				BaseOpeningElementContour contour = new BaseOpeningElementContour();
				switch (holeType)
				{
					case HoleType.Ceiling:

						// The origin sits at minus half the size, so the rectangle is centred on
						// the insertion position.
						contour.Origin.x = -0.5 * bbox.Width;
						contour.Origin.y = -0.5 * bbox.Height;
						contour.AddRect(bbox.Width, bbox.Height);
						if (ceilingObject != null)
						{
							Vector3 position = new Vector3(bbox.GetCenter());
							// The same mid-thickness height is used as by the snapping constraint,
							// so the hole sits inside the ceiling slab.
							position.z = foil.WorkingPlane.PlanePoint.z + ceilingObject.CeilingProps.Level + 0.5 * ceilingObject.Thickness;
							HoleToolUtil.CreateAndInsertHole(document, foil, undoText, ceilingObject, contour, position, propsList,
								holeType, viewPlane);
						}
						break;

					case HoleType.Wall:
						contour.Origin.x = -0.5 * bbox.Width;
						contour.Origin.y = -0.5 * bbox.Height;
						contour.AddRect(bbox.Width, bbox.Height);
						if (wallObject != null)
						{
							// For walls the midpoint of the two snapped corners gives both the
							// position along the wall and the height.
							Vector3 position = Points[0].MidPoint(Points[1]);
							HoleToolUtil.CreateAndInsertHole(document, foil, undoText, wallObject, contour, position, propsList,
								holeType, viewPlane);
						}
						break;

					default:
						Points.Clear();
						Count = 0;
						return rslt;
				}

				Points.Clear();
				Count = 0;
				return Tool.Result.Continue;
			}

			return Tool.Result.Continue;
		}

		#endregion Protected Methods



		#region Public Properties

		/// <summary>
		/// Gets or sets the current insertion object.
		/// </summary>
		/// 
		/// <value>
		/// The current insertion object.
		/// </value>
		public BConstructionalElement CurrentInsertionObject
		{
			get
			{
				return currentInsertionObject;
			}
			set
			{
				currentInsertionObject = value;
			}
		}

		#endregion Public Properties
	}

	#endregion HoleToolRectangle
}
