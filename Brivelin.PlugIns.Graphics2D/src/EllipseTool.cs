/*
 * Turns clicked points into a BaseEllipse added to the document, in one of three ways chosen by
 * Type. TransferPoint takes each click, substituting the last tracked position when snapped onto
 * an object. Once Count reaches NumberOfPoints, it calls PutObject, then clears Points and resets
 * Count for the next ellipse. PutObject measures radii in the current 2D view's coordinates and
 * inserts the ellipse either into the starting view map or into the foil. All ellipses share the
 * Filled2DProperties instance in _props.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Models.ToolDialogs;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Ellipse tool
	/// </summary>
	public class EllipseTool : ToolEllipse
	{
		private readonly Filled2DProperties _props;

		/// <summary>
		/// Constructor
		/// </summary>
		public EllipseTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, EllipseType ellipseType, bool bDiameter)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints, ellipseType, bDiameter)
		{
			restrictToWorkingPlane = false;
			// Takes the properties registered for BaseEllipse at index 0, and only builds a new
			// set if the lookup returns null.
			_props = (Filled2DProperties)Application.BaseProps.FindBaseProperties(typeof(BaseEllipse), 0);
			if (_props == null)
				_props = new Filled2DProperties(typeof(BaseEllipse), 0, Filled2DType.PropertiesEllipse);

			if (cursor == null)
				CreateDefaultCursor();
		}

		private void PutObject()
		{
			UpdateAllViews(ViewUpdateReason.Normal);

			// Radii are measured in the 2D view's own coordinates, so a non-2D view leaves nothing
			// inserted.
			ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
			if (viewMan == null)
				return;

			switch (Type)
			{
				default:
					return;

				case EllipseType.CenterMajorPoint:
					{
						// 2 points in view man coordinates
						Vector2 primePoint = new Vector2(viewMan.WCtoViewManC(Points[0]));
						Vector2 secondPoint = new Vector2(viewMan.WCtoViewManC(Points[1]));

						// add ellipse
						double t_RadiusX = Util.Abs(secondPoint.x - primePoint.x);
						double t_RadiusY = Util.Abs(secondPoint.y - primePoint.y);
						Ellipse3 ellipse = new Ellipse3(Points[0], t_RadiusX, t_RadiusY, viewMan.Transform.ZAxis);
						BaseEllipse item = new BaseEllipse(document, viewMan.PrefersViewSpecific, ellipse, _props, true);

						if (item.IsViewSpecific)
							document.InsertExclusively(item, startViewMap, undoText);
						else
							document.Insert(item, foil, undoText);

						break;
					}

				case EllipseType.OppositeCorners:
					{
						// 2 points in view man coordinates
						Vector2 primePoint = new Vector2(viewMan.WCtoViewManC(Points[0]));
						Vector2 secondPoint = new Vector2(viewMan.WCtoViewManC(Points[1]));

						// The two points are opposite corners of the bounding box: (0,0) and (6,4)
						// give center (3,2) and radii 3 and 2.
						Vector2 middlePoint = primePoint.MidPoint(secondPoint);

						// add ellipse
						double xRad = Util.Abs(secondPoint.x - middlePoint.x);
						double yRad = Util.Abs(secondPoint.y - middlePoint.y);
						// The center is placed at the world-space midpoint of the two clicks,
						// while the radii come from view coordinates.
						Ellipse3 ellipse = new Ellipse3(Points[0].MidPoint(Points[1]), xRad, yRad, viewMan.Transform.ZAxis);
						BaseEllipse item = new BaseEllipse(document, viewMan.PrefersViewSpecific, ellipse, _props, true);

						if (item.IsViewSpecific)
							document.InsertExclusively(item, startViewMap, undoText);
						else
							document.Insert(item, foil, undoText);

						break;
					}

				case EllipseType.ThreePoints:
					{
						// three points in Viewman coordinates
						Vector3 primePoint = Points[0].Transformed(viewMan.Transform);
						Vector3 secondPoint = Points[1].Transformed(viewMan.Transform);
						Vector3 thirdPoint = Points[2].Transformed(viewMan.Transform);

						// get rotation
						double rotation = (secondPoint - primePoint).Angle;
						// get center
						Vector3 center = primePoint.MidPoint(secondPoint);
						// get radii
						double xRad = (secondPoint - center).Length;
						// The minor radius is the third point's perpendicular distance to the
						// major axis.
						Vector3 majorAxis = secondPoint - center;
						Vector3 thirdOffset = thirdPoint - center;
						// The 2D cross product divided by the major radius is the perpendicular
						// distance. With ends (0,0) and (4,0), the center is (2,0) and xRad is 2;
						// the third point (3,1) gives |2·1 − 0·1| / 2 = 1.
						double yRad = Util.Abs(majorAxis.x * thirdOffset.y - majorAxis.y * thirdOffset.x) / xRad;
						// add ellipse
						Ellipse3 ellipse = new Ellipse3(Points[0].MidPoint(Points[1]), xRad, yRad, viewMan.Transform.ZAxis, rotation);
						BaseEllipse item = new BaseEllipse(document, viewMan.PrefersViewSpecific, ellipse, _props, true);

						if (item.IsViewSpecific)
							document.InsertExclusively(item, startViewMap, undoText);
						else
							document.Insert(item, foil, undoText);

						break;
					}
			}
		}

		// mouse has gone down
		protected override Result TransferPoint(Vector3 point)
		{
			if (SnapInfo.SnappedOnObject)
				point.CopyValuesFrom(lastCurrentPoint);

			base.TransferPoint(point);

			if (Count >= NumberOfPoints)
			{
				PutObject();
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

		/// <summary>
		/// Returns the same instance held in _props, so changes to it affect ellipses placed later.
		/// </summary>
		public Filled2DProperties Props
		{
			get { return _props; }
		}
	}
}
