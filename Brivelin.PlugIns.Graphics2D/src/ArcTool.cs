/*
 * Turns the points a user clicks into a BaseArc added to the document, in one of three ways chosen
 * by Type. TransferPoint collects each click. Once Count reaches NumberOfPoints, it calls
 * PutObject, then clears Points and resets Count so the next click starts a new arc. PutObject
 * builds the arc in the plane of the current 2D view, using the single Filled2DProperties instance
 * held in _props.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Models.PropertiesDialogs;
using Brivelin.CyCore.Models.ToolDialogs;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Utility;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Arc tool
	/// </summary>
	public class ArcTool : ToolArc
	{
		/// <summary>
		/// Style given to every arc this tool creates. Properties and Props expose this same
		/// instance, so edits made there apply to arcs placed afterwards.
		/// </summary>
		private readonly Filled2DProperties _props;

		/// <summary>
		/// Constructor
		/// </summary>
		public ArcTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, ArcType arcType)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints, arcType, true)
		{
			restrictToWorkingPlane = false;
			// Reuses the properties registered for BaseArc under index 0, and only builds a fresh
			// set when that lookup returns null.
			_props = (Filled2DProperties)Application.BaseProps.FindBaseProperties(typeof(BaseArc), 0);
			if (_props == null)
				_props = new Filled2DProperties(typeof(BaseArc), 0, Filled2DType.PropertiesArc);

			if (cursor == null)
				CreateDefaultCursor();
		}

		private void PutObject()
		{
			UpdateAllViews(ViewUpdateReason.Normal);

			// Arcs need a 2D view's plane, so nothing is inserted when the current view is not a
			// ViewMan2D.
			ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
			if (viewMan == null)
				return;

			Vector3 zAxis = viewMan.Transform.ZAxis;
			bool prefersViewSpecific = viewMan.PrefersViewSpecific;

			switch (Type)
			{
				default:
					return;

				case ArcType.ThreePoint:
					{
						// The first two points span a diameter: (0,0,0) and (4,0,0) give center
						// (2,0,0) and radius 2.
						Vector3 center = Points[0].MidPoint(Points[1]);
						double radius = center.GetDistanceTo(Points[1]);

						Arc3 arc = new Arc3(center, radius, radius, Points[1], Points[2], zAxis);
						BaseArc obj = new BaseArc(document, prefersViewSpecific, arc, _props, true);

						// View-specific arcs go into the view map where the tool started, and all
						// others go into the foil, both under undoText.
						if (obj.IsViewSpecific)
							document.InsertExclusively(obj, startViewMap, undoText);
						else
							document.Insert(obj, foil, undoText);

						break;
					}

				case ArcType.CenterEnds:
					{
						// The first point is the center, and its distance to the second point is
						// the radius: (1,1,0) and (4,5,0) give radius 5.
						double radius = Points[0].GetDistanceTo(Points[1]);

						Arc3 arc = new Arc3(Points[0], radius, radius, Points[1], Points[2], zAxis);

						BaseArc obj = new BaseArc(document, prefersViewSpecific, arc, _props, true);

						if (obj.IsViewSpecific)
							document.InsertExclusively(obj, startViewMap, undoText);
						else
							document.Insert(obj, foil, undoText);

						break;
					}

				case ArcType.TwoPointBulge:
					{
						Vector2 primePoint = new Vector2(viewMan.WCtoViewManC(Points[0]));
						Vector2 secondPoint = new Vector2(viewMan.WCtoViewManC(Points[1]));
						Vector2 thirdPoint = new Vector2(viewMan.WCtoViewManC(Points[2]));

						// The side of the chord on which the third point lies decides the order in
						// which the two chord ends are passed to Arc3 below.
						bool isLeft = thirdPoint.OnLeftSide(primePoint, secondPoint);

						Vector2 center = ToolCircle.GetCenterFromThreePoints(primePoint, secondPoint, thirdPoint);
						// If no center comes back for the three view-space points, no arc is
						// inserted.
						if (center != null)
						{
							double xRadius = center.GetDistanceTo(primePoint);
							double yRadius = center.GetDistanceTo(secondPoint);

							Vector3 wcC = viewMan.ViewManCtoWC(center);

							Vector3 pos1 = viewMan.ViewManCtoWC(primePoint);
							Vector3 pos2 = viewMan.ViewManCtoWC(secondPoint);
							Arc3 arc = isLeft
								? new Arc3(wcC, xRadius, yRadius, pos2, pos1, zAxis)
								: new Arc3(wcC, xRadius, yRadius, pos1, pos2, zAxis);

							BaseArc obj = new BaseArc(document, prefersViewSpecific, arc, _props, true);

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
			// When the cursor is snapped onto an object, the last tracked cursor position replaces
			// the clicked point.
			if(SnapInfo.SnappedOnObject)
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

		public Filled2DProperties Props
		{
			get { return _props; }
		}
	}
}
