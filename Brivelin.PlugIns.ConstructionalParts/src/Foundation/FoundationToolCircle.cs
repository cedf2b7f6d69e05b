/*
 * Creates circular foundations from two or three picked points. The constructor prepares the
 * foundation properties, raises the working plane to the story height and installs
 * FoundationCircleCursor. Each time enough points have been picked, TransferPoint calls
 * CreateCircle. CreateCircle discretizes the circle into a closed polygon and inserts one
 * BaseFoundation into the document, after which the tool starts over for the next circle.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using AxisType = Brivelin.CyMath.AxisType;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyUtil;
using Brivelin.PlugIns.ConstructionalParts.Slab;
using Brivelin.PlugIns.VisuMan;

using Application = Brivelin.CyCore.Application;
using Math = System.Math;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    public class FoundationToolCircle : ToolCircle
    {
        /// <summary>
        /// Properties registered for BaseFoundation under ID.Common; every foundation this tool
        /// inserts receives this list.
        /// </summary>
        private BasePropertiesCollList _addProps = Application.BaseProps.FindBasePropertiesList(typeof(BaseFoundation),
                                                                                              ID.Common);

        public FoundationToolCircle(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode,
                           int nPoints, CircleType circleType, bool bDiameter, FoundationType type, bool isConus = false) : 
                                            base(doc, foil, undoText, cursor, exclusiveMode, nPoints, circleType, bDiameter)
        {
            // If no properties are registered, defaults for the requested type plus layout
            // properties are added so the tool can still create elements, and an error is logged.
            if (_addProps.Count == 0)
            {
                Logging.Log(this, "FoundationToolRectangle", "No base properties registered!", LoggingType.Error);
                _addProps.Add(new BaseFoundationProperties(type, true));
                _addProps.Add(new BaseLayoutProperties(typeof(BaseFoundation), ID.Common, true));
            }

            var typedObject = _addProps.GetTypedObject(typeof(BaseFoundationProperties)) as BaseFoundationProperties;
            // Every time a tool is constructed, the foundation properties are set to the requested
            // type and conus flag.
            typedObject?.InitType(type, isConus);

            foreach (BaseProperties prop in _addProps)
            {
                ((AECProperties) prop).Materials.InstantiateVisuMaterials(true);
            }

            BStory storyFromFoil = AECManager.GetStoryFromFoil(Document, Foil);

            // The working plane is raised by the story height only when the foil belongs to a
            // story and foundation properties exist; otherwise it keeps the base value.
            if (storyFromFoil != null && typedObject != null)
            {
                WorkingPlaneOffset = storyFromFoil.Height;
            }
            // Replaces the cursor that was passed to the base constructor.
            Cursor = new FoundationCircleCursor(this);
        }

        /// <summary>
        /// Views are updated first. Circles are built only in a 2D view manager, whose Z axis gives
        /// the circle's normal. In any other view nothing is inserted, although TransferPoint still
        /// discards the points.
        /// </summary>
        private void CreateCircle()
        {
            UpdateAllViews(ViewUpdateReason.Normal);

            var vMan = CurrentViewMap.ViewMan as ViewMan2D;

            if (vMan == null)
                return;

            switch (Type)
            {
                case CircleType.Center:
                    {
                        // The first point is the centre and the second lies on the circle.
                        var radius = Points[0].GetDistanceTo(Points[1]);

                        var poly = new Poly2(new Circle3(Points[0], radius, vMan.Transform.ZAxis).Discretize(), AxisType.Y);
                        poly.Closed = true;

                        var circle = new BaseFoundation(Document, Foil, poly, _addProps);

                        Document.Insert(circle, Foil, UndoText);

                        break;
                    }
                case CircleType.TwoPoints:
                    {
                        // The two points are the ends of a diameter: (0,0) and (4,0) give centre
                        // (2,0) and radius 2.
                        var c = Points[0].MidPoint(Points[1]);

                        var radius = c.GetDistanceTo(Points[1]); // r is half of both points
                        var poly = new Poly2(new Circle3(c, radius, vMan.Transform.ZAxis).Discretize(), AxisType.Y);
                        poly.Closed = true;

                        var circle = new BaseFoundation(Document, Foil, poly, _addProps);

                        Document.Insert(circle, Foil, UndoText);

                        break;
                    }
                // All three points lie on the circle. They are projected into view-manager
                // coordinates, the centre is found there and then mapped back to world
                // coordinates. When GetCenterFromThreePoints returns null, no foundation is
                // created.
                case CircleType.ThreePoints:
                    {
                        // calc circle
                        var p1 = new Vector2(vMan.WCtoViewManC(Points[0]));
                        var p2 = new Vector2(vMan.WCtoViewManC(Points[1]));
                        var p3 = new Vector2(vMan.WCtoViewManC(Points[2]));

                        var c = GetCenterFromThreePoints(p1, p2, p3);
                        if (c != null)
                        {
                            var radius = c.GetDistanceTo(p1);

                            var poly = new Poly2(new Circle3(vMan.ViewManCtoWC(c), radius,
                                vMan.Transform.ZAxis).Discretize(), AxisType.Y);
                            poly.Closed = true;

                            var circle = new BaseFoundation(Document, Foil, poly, _addProps);

                            Document.Insert(circle, Foil, UndoText);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// The base records the point first. Once the count reaches NumberOfPoints, the circle is
        /// created and the point list and count are reset. The result stays InProcess, so the tool
        /// keeps running for further circles.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            if (Count >= NumberOfPoints)
            {
                CreateCircle();
                Points.Clear();
                Count = 0;
            }

            return Result.InProcess;
        }
    }
}
