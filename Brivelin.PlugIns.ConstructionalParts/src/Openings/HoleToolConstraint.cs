#region File Description

/// 
///  													File: HoleToolConstraint.cs
///  
///  					System: Constructional Parts
///  		


#endregion File Description


namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	using System;
	using CyAEC.Elements;
	using CyAEC.Elements.Openings;
	using CyCore;
	using CyCore.Cursors;
	using CyCore.Tools;
	using CyMath;
	using CyMath.Geo2D;
	using CyMath.Geo3D;
	using CyUtil;


	#region HoleToolConstraint

	/// <summary>
	/// <b> A constraint for holes. </b><p></p>
	/// </summary>
	public class HoleToolConstraint : ToolConstraint
	{
		#region Private Members

		/// <summary>
		/// The hole type.
		/// </summary>
		readonly HoleType holeType;

		/// <summary>
		/// The insertion object.
		/// </summary>
		BConstructionalElement insertionObject;

		#endregion Private Members



		#region Constructor / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="HoleToolConstraint"/> class.
		/// </summary>
		/// 
		/// <param name="holeType">
		/// Type of the hole.
		/// </param>
		public HoleToolConstraint (HoleType holeType)
			: base ()
		{
			this.holeType = holeType;
		}

		#endregion Constructor / Destructor



		#region Public Properties

		/// <summary>
		/// Gets the insertion object.
		/// </summary>
		/// 
		/// <value>
		/// The insertion object.
		/// </value>
		public BConstructionalElement InsertionObject
		{
			get
			{
				return insertionObject;
			}
		}

		#endregion Public Properties



		#region Public Methods

		/// <summary>
		/// <b> Constrains the given point. </b><p></p>
		/// </summary>
		/// 
		/// <param name="tool">
		/// Current tool.
		/// </param>
		/// <param name="point">
		/// Current point.
		/// </param>
		/// 
		/// <returns>
		/// true if the point was constrained, false otherweise.
		/// </returns>
		public override bool ConstrainPoint (Tool tool, ref Vector3 point)
		{
			// Cleared first so every exit path, including a miss or a missing view map, leaves no
			// stale element from the previous cursor move.
			this.insertionObject = null;

			IViewMapGeo viewMap;
			ObjectDetectionArgs args;

			viewMap = tool.CurrentViewMap as IViewMapGeo;
			args = new ObjectDetectionArgs ();
			args.ActiveFoil = tool.Foil;
			args.IgnoreNode = tool.Cursor.Cursor3D;
			// Without an IViewMapGeo no object detection is possible, so insertionObject stays
			// null and the method returns false.
			if (viewMap != null)
			{
				switch (this.holeType)
				{
				case HoleType.Wall:
					args.IncludeTypes.Add (typeof (BaseWall));
					insertionObject = viewMap.ObjectUnderCursor (tool.CurrentPixPoint, args) as BaseWall;
					break;

				case HoleType.Ceiling:
					args.IncludeTypes.Add (typeof (BaseCeiling));
					insertionObject = viewMap.ObjectUnderCursor (tool.CurrentPixPoint, args) as BaseCeiling;
					break;
				}
			}
			// The tool's current element is pushed even when it is null, so the tool can refuse a
			// first click that did not land on an element.
			var holeTool = tool as IHoleTool;
			if (holeTool != null)
			{
				holeTool.CurrentInsertionObject = insertionObject;
			}

			if (this.insertionObject == null)
			{
				return false;
			}

			BaseCeiling ceilingObject = this.insertionObject as BaseCeiling;

			if (ceilingObject != null)
			{
				// The point snaps to the mid-thickness of the ceiling, measured from the foil's
				// working plane. Example: plane z 3.0, level 2.6, thickness 0.2 gives 3.0 + 2.6 +
				// 0.1 = 5.7.
				double ceilingZ = tool.Foil.WorkingPlane.PlanePoint.z + ceilingObject.CeilingProps.Level + 0.5 * ceilingObject.Thickness;

				// In 3D the view ray is intersected with the ceiling plane at that height. If the
				// ray is parallel to the plane, the point keeps its incoming position.
				if (viewMap is ViewMap3D)
				{
					Plane ceilingPlane = new Poly3 (ceilingObject.Contour, ceilingZ).GetPolygonPlane ();
					Ray r = (viewMap as ViewMap3D).GetViewRay (tool.CurrentPixPoint);
					IntersectionResult intersection;

					intersection = ceilingPlane.Intersection (r);
					if (intersection.IsIntersecting)
					{
						point.CopyValuesFrom (intersection.Intersection3);
					}
				}
				else
				{
					// In 2D views only the height is forced; x and y stay where the cursor is.
					point.z = ceilingZ;
				}

				return true;
			}

			BaseWall wallObject = this.insertionObject as BaseWall;

			if (wallObject != null)
			{
				if (viewMap is ViewMap3D)
				{
					// The plane is built from the wall centre line and its height, so the 3D pick
					// lands on the wall's middle surface rather than on one face.
					Plane wallPlane = new Plane (wallObject.CenterLine, wallObject.Height);
					Ray r = (viewMap as ViewMap3D).GetViewRay (tool.CurrentPixPoint);
					IntersectionResult intersection;

					intersection = wallPlane.Intersection (r);
					if (intersection.IsIntersecting)
					{
						point.CopyValuesFrom (intersection.Intersection3);
					}
				}
				else
				{
					// In plan the point is projected onto the centre line while keeping its
					// original height, so the projection does not also move z.
					double prevZ = point.z;

					point.CopyValuesFrom (wallObject.CenterLine.PerpendicularPoint (point));
					point.z = prevZ;
				}
				return true;
			}

			return false;
		}

		#endregion Public Methods
	}

	#endregion HoleToolConstraint
}
