#region File Description

/// 
///  													File: HoleToolPolygon.cs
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
	using CyCore.Collections;
	using CyCore.Cursors;
	using CyCore.Tools;
	using CyMath;
	using CyMath.Geo2D;
	using CyMath.Geo3D;
	using CyUtil;
	using Application = CyCore.Application;
	using Cursor = CyCore.Cursors.Cursor;


	#region HoleToolPolygon

	/// <summary>
	/// <b> Tool for inserting holes (base class of hole tools). </b><p></p>
	/// </summary>
	public class HoleToolPolygon : ToolPolygon, IHoleTool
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
		/// Initializes a new instance of the <see cref="HoleToolPolygon"/> class.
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
		public HoleToolPolygon (Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, HoleType holeType)
			: base (doc, foil, undoText, cursor, exclusiveMode, PolyType.Closed)
		{
			// Points must be able to leave the working plane, because holes in walls lie on
			// vertical planes.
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

			// This constraint snaps every cursor point onto the wall or ceiling under it. It also
			// feeds CurrentInsertionObject back through IHoleTool.
			this.ToolConstraintStack.Push (new HoleToolConstraint (holeType));

			this.propsList = Application.BaseProps.FindBasePropertiesList (typeof (BaseHole), ( int )holeType);
			// When nothing is registered, a fallback property set is added to the shared list
			// returned by FindBasePropertiesList. It is built as a ceiling type whatever holeType
			// is.
			if (this.propsList.Count == 0)
			{
				Logging.Log (this, "HoleToolPolygon", "No base properties registered!", LoggingType.Warning);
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



		#region Public Methods

		/// <summary>
		/// <b> Finishes the Tool. </b><p></p>
		/// Returns the result.<br></br> 
		/// </summary>
		/// 
		/// <param name="aborted">
		/// <b> true </b> if the finish was caused by the user (key).<br></br> 
		/// <b> false </b> otherwise.
		/// </param>
		/// 
		/// <returns>
		/// <see cref="Tool.Result"/>
		/// </returns>
		public override Tool.Result Finish (bool aborted)
		{
			Tool.Result rslt;

			rslt = base.Finish (aborted);

			// An aborted finish discards the polygon. Otherwise the hole is inserted and the tool
			// keeps running for the next shape.
			if (!aborted)
			{
				// only the finished case:
				InsertHoles();
				// The points are cleared after each insertion, so the next click starts a fresh
				// polygon on whatever element is then under the cursor.
				Poly.Points.Clear ();
				return Tool.Result.Continue;
			}

			return rslt;
		}

		/// <summary>
		/// <b> Applies the given point as valid foil point. </b><p></p>
		/// </summary>
		/// 
		/// <param name="point">
		/// New foil point.
		/// </param>
		/// 
		/// <returns>
		/// <see cref="Tool.Result"/>
		/// </returns>
		protected override Tool.Result TransferPoint (Vector3 point)
		{
			// Only the first point needs an element under it. Later points may fall outside the
			// element, and the element captured at that first click is kept.
			if ( (Count == 0) && (currentInsertionObject == null) )
			{
				MessageBox.Show (Application.MDIWindow, ResourceHelper.GetString ("msgHoleWithoutInsertionObject"),
					ResourceHelper.GetString ("strHoleHowPolygon"), MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return Tool.Result.Continue;
			}
			// The element is captured on the first accepted point, so a later point taken over a
			// different element, or none, keeps it.
			if (Count == 0)
			{
				insertionObject = currentInsertionObject;
			}

			Tool.Result rslt;

			rslt = base.TransferPoint (point);
			if (rslt == Tool.Result.Finished)
			{
				InsertHoles();
				Poly.Points.Clear ();
				return Tool.Result.Continue;
			}

			return rslt;
		}

		/// <summary>
		/// <b> Evaluates the KeyDown event, and cancels, or finishes the process
		/// with respect to the following key values:
		/// </b><p></p>
		/// <list type="bullet">
		/// <item>
		/// <description>Escape = Abort</description>
		/// </item>
		/// <item>
		/// <description>Return = Finish</description>
		/// </item>
		/// </list>
		/// </summary>
		///
		/// <param name="sender">
		/// The sender object that initiated the event.
		/// </param>
		/// <param name="e">
		/// The event arguments.
		/// </param>
		/// <param name="viewMap">
		/// The CalcTool OpenGL view map where the event occured.
		/// </param>
		/// 
		/// <returns>
		/// <see cref="Tool.Result"/>
		/// </returns>
		public override Tool.Result OnKeyDown (object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result rslt;

			rslt = base.OnKeyDown (sender, e, viewMap);

			// The Return key can also finish the polygon, so it is handled here the same way as a
			// finishing click.
			if (rslt == Tool.Result.Finished)
			{
				// only the finished case:
				InsertHoles();
				Poly.Points.Clear ();
				return Tool.Result.Continue;
			}

			return rslt;
		}

		#endregion Public Methods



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

		#endregion



		#region Private Methods

		/// <summary>
		/// Inserts the holes.
		/// </summary>
		///
		void InsertHoles()
		{
			if (insertionObject == null)
			{
				MessageBox.Show (Application.MDIWindow, ResourceHelper.GetString ("msgHoleWithoutInsertionObject"),
					ResourceHelper.GetString ("strHoleHowPolygon"), MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			BaseCeiling ceilingObject = null;
			BaseWall wallObject = null;

			switch (this.holeType)
			{
				case HoleType.Ceiling:
					ceilingObject = insertionObject as BaseCeiling;
					break;

				case HoleType.Wall:
					wallObject = insertionObject as BaseWall;
					break;
			}

			// A polygon closed by clicking back on its start point would carry a duplicate last
			// vertex. It is dropped before the polygon is closed explicitly.
			if (Poly.Points[0].NearEqual (Poly.Points[Poly.Points.Count - 1]))
			{
				Poly.Points.RemoveAt (Poly.Points.Count - 1);
			}
			Poly.Closed = true;
			Poly.RemoveUnnecessaryPoints();

			// If the user rejects a polygon that is too small or has spikes, nothing is inserted.
			// The points are still cleared by the caller.
			if (!Poly.UserValidation(Poly3.UserValidationFlags.Size | Poly3.UserValidationFlags.Spikes, true))
			{
				return;
			}

			ViewMan2D vMan2D;
			Poly2 p2;

			// Outside a 2D view the polygon is flattened onto XZ. In a 2D view it is mapped into
			// view coordinates, so the contour follows the plane the user drew on.
			vMan2D = currentViewMap.ViewMan as ViewMan2D;
			if (vMan2D == null)
			{
				p2 = Poly.Flatten(CyMath.Util.PlaneType.XZ);
			}
			else
			{
				p2 = new Poly2(vMan2D.WCtoViewManC(this.Poly), CyMath.Util.AxisType.Z);
			}

			BBox2 bbox2 = p2.GetBBox();
			// The contour is re-centred on its bounding box. Example: a box from x 2..6 and y 1..3
			// is shifted by (-4, -2) and becomes -2..2 by -1..1, so the hole's position supplies
			// the placement.
			p2.Translate(-bbox2.min.x - 0.5 * bbox2.Width, -bbox2.min.y - 0.5 * bbox2.Height);
			BaseOpeningElementContour contour = new BaseOpeningElementContour();
			contour.Origin.CopyValuesFrom(p2.Points[0]);
			contour.AddPoly(p2);
			// The 3D centre of the drawn polygon becomes the hole position. The contour itself
			// carries only the shape around it.
			Vector3 position = Poly.GetCenter();
			Plane viewPlane = null;
			if (vMan2D != null)
			{
				viewPlane = vMan2D.ViewPlane;
			}
			switch (holeType)
			{
				case HoleType.Ceiling:
					if (ceilingObject != null)
					{
						HoleToolUtil.CreateAndInsertHole (document, foil, undoText, ceilingObject, contour, position, propsList,
							holeType, viewPlane);
					}
					break;

				case HoleType.Wall:
					if (wallObject != null)
					{
						HoleToolUtil.CreateAndInsertHole (document, foil, undoText, wallObject, contour, position, propsList,
							holeType, viewPlane);
					}
					break;

				default:
					Poly.Points.Clear ();
					break;
			}
		}

		#endregion Private Methods
	}

	#endregion HoleToolPolygon
}
