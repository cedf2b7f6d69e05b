/*
 * Turns clicked points into a BaseCircle added to the document, in one of three ways chosen by
 * Type. TransferPoint gathers clicks, and once Count reaches NumberOfPoints, it calls PutCircle,
 * then clears Points and resets Count for the next circle. PutCircle builds the circle normal to
 * the current 2D view's Z axis and inserts it either into the starting view map or into the foil.
 * Every circle shares the one Filled2DProperties instance in _props.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Circle tool
	/// </summary>
	public class CircleTool : ToolCircle
	{
		private readonly Filled2DProperties _props;

		/// <summary>
		/// Constructor
		/// </summary>
		public CircleTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, CircleType circleType, bool bDiameter)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints, circleType, bDiameter)
		{
			restrictToWorkingPlane = false;
			// Lets snapping include tangent points and always search cycles while this tool
			// collects points.
			adjustAtObjectFlags = SnapOnObjectFlags.IncludeTanApp | SnapOnObjectFlags.SearchCyclesAlways;
			
			// Uses the properties registered for BaseCircle at index 0, and creates a default set
			// only when none is found.
			_props = (Filled2DProperties)Application.BaseProps.FindBaseProperties(typeof(BaseCircle), 0);
			if (_props == null)
				_props = new Filled2DProperties(typeof(BaseCircle), 0, Filled2DType.PropertiesCircle);

			if (cursor == null)
				CreateDefaultCursor();
		}

		private void PutCircle()
		{
			UpdateAllViews(ViewUpdateReason.Normal);

			// Without a 2D view there is no plane to place the circle in, so the method returns
			// without inserting anything.
			ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
			if (viewMan == null)
				return;

			switch (Type)
			{
				default:
					return;

				case CircleType.CenterPoint:
					{
						// center point (at constr plane), radius to point
						double radius = Points[0].GetDistanceTo(Points[1]);
						// The radius is the distance from the first point to the second: for
						// example, (0,0,0) and (3,4,0) give radius 5.
						Circle3 arc = new Circle3(Points[0], radius, viewMan.Transform.ZAxis);
						BaseCircle obj = new BaseCircle(document, viewMan.PrefersViewSpecific, arc, _props, true);

						if (obj.IsViewSpecific)
							document.InsertExclusively(obj, startViewMap, undoText);
						else
							document.Insert(obj, foil, undoText);

						break;
					}

				case CircleType.Diameter:
					{
						// The two points are the ends of a diameter: (0,0,0) and (4,0,0) give
						// center (2,0,0) and radius 2.
						Vector3 center = Points[0].MidPoint(Points[1]);
						double radius = center.GetDistanceTo(Points[1]);
						Circle3 arc = new Circle3(center, radius, viewMan.Transform.ZAxis);
						BaseCircle obj = new BaseCircle(document, viewMan.PrefersViewSpecific, arc, _props, true);

						if (obj.IsViewSpecific)
							document.InsertExclusively(obj, startViewMap, undoText);
						else
							document.Insert(obj, foil, undoText);

						break;
					}

				case CircleType.ThreePoints:
					{
						// 3 points in view man coordinates
						Vector2 primePoint = new Vector2(viewMan.WCtoViewManC(Points[0]));
						Vector2 secondPoint = new Vector2(viewMan.WCtoViewManC(Points[1]));
						Vector2 thirdPoint = new Vector2(viewMan.WCtoViewManC(Points[2]));

						// The center is found in 2D view-manager coordinates, then mapped back to
						// world coordinates for Circle3. A null center means no circle is
						// inserted.
						Vector2 center = GetCenterFromThreePoints(primePoint, secondPoint, thirdPoint);
						if (center != null)
						{
							double radius = center.GetDistanceTo(primePoint);
							Circle3 arc = new Circle3(viewMan.ViewManCtoWC(center), radius, viewMan.Transform.ZAxis);
							BaseCircle obj = new BaseCircle(document, viewMan.PrefersViewSpecific, arc, _props, true);

							if (obj.IsViewSpecific)
								document.InsertExclusively(obj, startViewMap, undoText);
							else
								document.Insert(obj, foil, undoText);
						}
						break;
					}
			}
		}

		// mouse has gone down
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			if (Count >= NumberOfPoints)
			{
				PutCircle();
				Points.Clear();
				Count = 0;
			}
			return Result.Done;
		}

		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList coll = new BasePropertiesCollList();
				coll.Add(_props);
				return coll;
			}
		}

		public Filled2DProperties Props
		{
			get { return _props; }
		}
	}
}
