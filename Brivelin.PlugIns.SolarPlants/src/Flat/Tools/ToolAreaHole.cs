/*
 * Defines four drawing tools for solar areas. Two cut a hole into a picked BaseSolarArea from a
 * polygon or rectangle, and two create a new area. All four load a Distance from the UserObjects
 * config category and show a DistanceOptionsControl after the first point. Their CreatePolygon
 * builds a preview offset by Distance. Their finishing step applies the same offset before
 * validating and storing the outline. Hole tools rebuild the area between InitializeUpdate and
 * FinalizeUpdate. Creating tools fill a shared property list and insert a new BaseSolarArea.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.PlugIns.SolarPlants.Flat.Cursors;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    public class ToolAreaHolePolygon : ToolPolygon, IPolyAreaToolExtended
    {
        /// <summary>
        /// Set by OnDataReceived once an area has been picked. Until then AddAreaHole returns false
        /// and AreaProps returns null.
        /// </summary>
        BaseSolarArea _baseArea;
        /// <summary>
        /// Offset applied to the drawn outline in both the preview and the final hole. It is read
        /// from the area's config category and stays 0 when that category is missing.
        /// </summary>
        double _distance;

        public ToolAreaHolePolygon(Document doc, BFoil foil)
            : base(doc, foil, Resources.Strings.strToolAreaHole)
        {
            // Input is held instead by the plane constraint pushed in OnDataReceived.
            restrictToWorkingPlane = false;
        }

        public override Result Finish(bool aborted)
        {
            Result res = base.Finish(aborted);
            // An aborted finish keeps the base result. Otherwise a rejected hole clears the points
            // and returns OK, so the tool stays active for a new outline instead of ending.
            if (!aborted)
            {
                if (AddAreaHole())
                {
                    return Result.End;
                }
                Poly.Points.Clear();
                res = Result.OK;
            }
            return res;
        }
        protected override Result TransferPoint(Vector3 point)
        {
            // Poly.IsValid keeps a closing click on too few points from applying a hole. After
            // that, the same accept-or-restart rule as in Finish applies.
            if (base.TransferPoint(point) == Result.End && Poly.IsValid)
            {
                if (AddAreaHole())
                {
                    return Result.End;
                }
                Poly.Points.Clear();
                return Result.OK;
            }

            // From the first point onward, the options panel is a DistanceOptionsControl that
            // edits Distance through IPolyAreaToolExtended.
            if (Count == 1)
            {
                optionsControl = new DistanceOptionsControl(this);
            }
            return Result.OK;
        }
        public override void OnDataReceived(Result result)
        {
            // Only a picked BaseSolarArea is taken. Any other result leaves the area unset and
            // runs only the base handling.
            if (resultingObject is BaseSolarArea)
            {
                _baseArea = resultingObject as BaseSolarArea;
                referencePlane = _baseArea.Props.Contour.GetPolygonPlane();
                // Earlier constraints are dropped, so further points are held only to the plane of
                // the area's contour.
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(new ToolConstraintPlane(referencePlane));
                string strCategory = GlobalConfig.GetCategoryName(CyConfigCategoryType.UserObjects, _baseArea.Props);
                CyConfigCategory category = GlobalConfig.Categories[strCategory];
                if (category != null)
                {
                    _distance = category.GetValue<double>("Distance", 0);
                }
                // The cursor is swapped only after an area is known, so it can read AreaProps.
                cursor = new CursorArea(this, true);
            }
            base.OnDataReceived(result);
        }
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result res = base.OnKeyDown(sender, e, viewMap);
            if (res == Result.End)
            {
                if (AddAreaHole())
                {
                    return Result.End;
                }
                Poly.Points.Clear();
                return Result.OK;
            }
            return res;
        }

        /// <summary>
        /// Builds the rubber-band preview from the committed points plus the cursor point, then
        /// offsets it by Distance. With two points only edge 0 is shifted, using the XY plane if no
        /// plane is set yet. With three or more points all edges are shifted, but only if the
        /// polygon is valid; otherwise it is returned unshifted. Returns null before the first
        /// point.
        /// </summary>
        public Poly3 CreatePolygon(Vector3 point)
        {
            if (Poly.PointCount > 0)
            {
                Poly3 poly = new Poly3(Poly);
                if (point != null)
                {
                    poly.Points.Add(new Vector3(point));
                }
                if (poly.PointCount == 2)
                {
                    if (referencePlane == null)
                    {
                        referencePlane = Plane.planeXY;
                    }
                    poly.MoveEdgeParallel(0, _distance, referencePlane);
                }
                else if (poly.IsValid)
                {
                    poly.MoveEdgesParallel(_distance, referencePlane);
                }
                return poly;
            }
            return null;
        }

        #region IPolyAreaToolExtended Members

        public double Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public SolarAreaProperties AreaProps
        {
            get
            {
                if (_baseArea != null)
                {
                    return _baseArea.Props;
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns false when no area is picked or when the offset outline is invalid,
        /// self-intersecting, or not inside the area according to SolarPlants.IsInsideOuterContour.
        /// Otherwise it updates the area and returns true. It works on a copy, so Poly itself is
        /// left unchanged.
        /// </summary>
        bool AddAreaHole()
        {
            if (_baseArea == null) return false;
            if (referencePlane == null)
            {
                referencePlane = _baseArea.Props.Contour.GetPolygonPlane();
            }
            Poly3 polygon = new Poly3(Poly);
            polygon.RemoveUnnecessaryPoints();
            polygon.MoveEdgesParallel(_distance, referencePlane);
            // This copy of the area contour is what the inside check receives and what is later
            // copied back into the area.
            Poly3Ex baseContour = new Poly3Ex(_baseArea.Props.Contour);
            if (!polygon.IsValid || polygon.IsSelfIntersecting || !SolarPlants.IsInsideOuterContour(baseContour, polygon))
            {
                return false;
            }
            try
            {
                // The flag returned by InitializeUpdate must be handed back to FinalizeUpdate
                // after the contour change and rebuild.
                bool resetProp = _baseArea.InitializeUpdate();
                _baseArea.Props.Contour.CopyValuesFrom(baseContour);
                _baseArea.Transformation.Reset();
                // After the reset, the area is re-placed at the centre of the first contour.
                _baseArea.Transformation.MoveTo(baseContour.Contours[0].GetCenter());
                _baseArea.Rebuild(true);                
                _baseArea.FinalizeUpdate(resetProp);
            }
            catch (Exception exc)
            {
                // The exception is logged and not rethrown, so the method still returns true and
                // the tool ends.
                Logging.Log(this, exc);
            }
            return true;
        }
    }

    public class ToolAreaHoleRectangle : ToolRectangle, IPolyAreaToolExtended
    {
        /// <summary>
        /// Plane of the picked area's contour. It sets the rectangle normal and the offset plane,
        /// and is exposed through ReferencePlane.
        /// </summary>
        Plane _referencePlane;
        BaseSolarArea _baseArea;
        double _distance;

        public ToolAreaHoleRectangle(Document doc, BFoil foil)
            : base(doc, foil, Resources.Strings.strToolAreaHole)
        {
            restrictToWorkingPlane = false;
        }

        public Plane ReferencePlane
        {
            get { return _referencePlane; }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // Acts only once two corners exist and an area has been picked. Otherwise it falls
            // through to the options-panel step.
            if (base.TransferPoint(point) == Result.End && Points.Count >= 2 && _baseArea != null)
            {
                if (_referencePlane == null)
                {
                    _referencePlane = _baseArea.Props.Contour.GetPolygonPlane();
                }
                // The rectangle is spanned by the two corners around the plane normal, and is then
                // offset like the polygon hole.
                Poly3 polygon = Poly3.CreateShapeRectangular(new Vector3(Points[0]), new Vector3(Points[1]), _referencePlane.Normal);
                polygon.MoveEdgesParallel(_distance, _referencePlane);
                Poly3Ex baseContour = new Poly3Ex(_baseArea.Props.Contour);
                if (!polygon.IsValid || polygon.IsSelfIntersecting || !SolarPlants.IsInsideOuterContour(baseContour, polygon))
                {
                    // A rejected rectangle clears both corners and resets Count, so the next click
                    // starts a new rectangle.
                    Points.Clear();
                    Count = 0;
                    return Result.OK;
                }
                try
                {
                    bool resetProp = _baseArea.InitializeUpdate();
                    _baseArea.Props.Contour.CopyValuesFrom(baseContour);
                    _baseArea.Transformation.Reset();
                    _baseArea.Transformation.MoveTo(baseContour.Contours[0].GetCenter());
                    _baseArea.Rebuild(true);
                    _baseArea.FinalizeUpdate(resetProp);
                }
                catch (Exception exc)
                {
                    // Any exception during the update is logged only, and the tool still ends.
                    Logging.Log(this, exc);
                }
                return Result.End;
            }
            if (Count == 1)
            {
                optionsControl = new DistanceOptionsControl(this);
            }
            return Result.OK;
        }

        public override void OnDataReceived(Result result)
        {
            if (resultingObject is BaseSolarArea)
            {
                _baseArea = resultingObject as BaseSolarArea;
                _referencePlane = _baseArea.Props.Contour.GetPolygonPlane();
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(new ToolConstraintPlane(_referencePlane));
                string strCategory = GlobalConfig.GetCategoryName(CyConfigCategoryType.UserObjects, _baseArea.Props);
                CyConfigCategory category = GlobalConfig.Categories[strCategory];
                if (category != null)
                {
                    _distance = category.GetValue<double>("Distance", 0);
                }
                cursor = new CursorArea(this, true);
            }
            base.OnDataReceived(result);
        }

        /// <summary>
        /// The preview needs exactly one committed corner and a cursor point that is not near-equal
        /// to it. Otherwise it returns null. With no plane set, the XY plane is used.
        /// </summary>
        public Poly3 CreatePolygon(Vector3 point)
        {
            if (Points.Count == 1 && point != null && !Points[0].NearEqual(point))
            {
                if (_referencePlane == null)
                {
                    _referencePlane = Plane.planeXY;
                }
                Poly3 poly = Poly3.CreateShapeRectangular(new Vector3(Points[0]), new Vector3(point), _referencePlane.Normal);
                poly.MoveEdgesParallel(_distance, _referencePlane);
                return poly;
            }
            return null;
        }

        #region IPolyAreaToolExtended Members

        public double Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public SolarAreaProperties AreaProps
        {
            get
            {
                if (_baseArea != null)
                {
                    return _baseArea.Props;
                }
                return null;
            }
        }

        #endregion
    }
    public class ToolAreaPolygon : ToolPolygon, IPolyAreaToolExtended
    {
        /// <summary>
        /// Property list looked up from the application's base properties for BaseSolarArea.
        /// Properties returns it, AddAreaFence writes into it, and each new BaseSolarArea is built
        /// from it.
        /// </summary>
        readonly CyCore.Collections.BasePropertiesCollList _propsSolarArea;
        Poly3 _polygon;
        double _distance;

        public ToolAreaPolygon(Document doc, BFoil foil) : base(doc, foil, Resources.Strings.strSolarAreaSingular)
        {
            restrictToWorkingPlane = false;
            _propsSolarArea = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea));
            // An empty list gets a default SolarAreaProperties, so AreaProps and the config lookup
            // below have an object to work with.
            if (_propsSolarArea.Count == 0)
            {
                _propsSolarArea.Add(new SolarAreaProperties());
            }
            string strCategory = GlobalConfig.GetCategoryName(CyConfigCategoryType.UserObjects, AreaProps);
            CyConfigCategory category = GlobalConfig.Categories[strCategory];
            if (category != null)
            {
                _distance = category.GetValue<double>("Distance", 0);
            }
            cursor = new CursorArea(this, true);
        }

        public override CyCore.Collections.BasePropertiesCollList Properties
        {
            get { return _propsSolarArea; }
        }

        public override Result Finish(bool aborted)
        {
            Result res = base.Finish(aborted);
            // A non-aborted finish always ends the tool, even when AddAreaFence returns early
            // without inserting an area.
            if (!aborted)
            {
                AddAreaFence();
                return Result.End;
            }
            return res;
        }
        protected override Result TransferPoint(Vector3 point)
        {
            if (base.TransferPoint(point) == Result.End && Poly.IsValid)
            {
                AddAreaFence();
                return Result.End;
            }

            if (Count == 1)
            {
                optionsControl = new DistanceOptionsControl(this);
            }
            return Result.OK;
        }
        public override void OnDataReceived(Result result)
        {
            // A picked Plane only constrains further input. A picked Poly3 or Poly2 is taken as a
            // finished outline and inserted at once.
            if (resultingObject is Plane)
            {
                referencePlane = resultingObject as Plane;
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(new ToolConstraintPlane(referencePlane));
            }
            else if (resultingObject is Poly3)
            {
                _polygon = resultingObject as Poly3;
                Poly.CopyValuesFrom(_polygon);
                // The plane comes from the polygon's Tag. If the Tag is not a Plane it becomes
                // null, and AddAreaFence then derives the plane from the outline.
                referencePlane = _polygon.Tag as Plane;
                AddAreaFence();
            }
            else if (resultingObject is CyMath.Geo2D.Poly2)
            {
                // A 2D outline is lifted to a height taken from the foil's story: its Height, plus
                // Level when Level is positive. For example, Height 3.0 and Level 1.5 give 4.5,
                // and Level 0 gives 3.0. Without a story, 2.8 is used.
                double height = 2.8;
                CyAEC.Model.BStory story = CyAEC.AECManager.GetStoryFromFoil(document, foil);
                if (story != null)
                {
                    height = story.Height;
                    if (story.Level > 0) height += story.Level;
                }
                _polygon = new Poly3(resultingObject as CyMath.Geo2D.Poly2, height);
                _polygon.Closed = true;
                Poly.CopyValuesFrom(_polygon);
                AddAreaFence();
            }
            base.OnDataReceived(result);
        }
        public override Result TransferObject()
        {
            // Once an outline has come from picked data, the object transfer ends the tool.
            if (_polygon != null)
            {
                return Result.End;
            }
            return base.TransferObject();
        }
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result res = base.OnKeyDown(sender, e, viewMap);
            if (res == Result.End)
            {
                AddAreaFence();
                return Result.End;
            }
            return res;
        }

        public Poly3 CreatePolygon(Vector3 point)
        {
            if (Poly.PointCount > 0)
            {
                Poly3 poly = new Poly3(Poly);
                if (point != null)
                {
                    poly.Points.Add(new Vector3(point));
                }
                if (poly.PointCount == 2)
                {
                    if (referencePlane == null)
                    {
                        referencePlane = Plane.planeXY;
                    }
                    poly.MoveEdgeParallel(0, _distance, referencePlane);
                }
                else if (poly.IsValid)
                {
                    poly.MoveEdgesParallel(_distance, referencePlane);
                }
                return poly;
            }
            return null;
        }

        #region IPolyAreaToolExtended Members

        public double Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public SolarAreaProperties AreaProps
        {
            get
            {
                return _propsSolarArea.GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties;
            }
        }

        #endregion


        /// <summary>
        /// Writes the offset outline as the only contour of the list's SolarAreaProperties and
        /// makes sure a SolarPlantPartsListProperties entry exists. It then inserts a new
        /// BaseSolarArea centred on the outline. It returns without inserting if Poly, the
        /// properties or the offset outline is invalid.
        /// </summary>
        void AddAreaFence()
        {
            if (!Poly.IsValid) return;
            if (referencePlane == null)
            {
                referencePlane = Poly.GetPolygonPlane();
            }
            SolarAreaProperties props = _propsSolarArea.GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties;
            if (props == null) return;
            Poly3 polygon = new Poly3(Poly);
            polygon.RemoveUnnecessaryPoints();
            polygon.MoveEdgesParallel(_distance, referencePlane);
            if (!polygon.IsValid) return;
            // Clearing first drops any contour left from an earlier area, because the properties
            // object is reused.
            props.Contour.Contours.Clear();
            props.Contour.Contours.Add(polygon);
            PartsList.SolarPlantPartsListProperties partsProps = _propsSolarArea.GetTypedObject(typeof(PartsList.SolarPlantPartsListProperties)) as PartsList.SolarPlantPartsListProperties;
            if (partsProps == null)
            {
                partsProps = new PartsList.SolarPlantPartsListProperties(typeof(CyAEC.Elements.BaseSolarPlant));
                _propsSolarArea.Add(partsProps);
            }
            CyGUI.Base.CyDialogDefaultsEventArgs configCatParams = new CyGUI.Base.CyDialogDefaultsEventArgs();
            configCatParams.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.FileParameters, partsProps), true];
            BaseSolarArea solarArea = new BaseSolarArea(document, _propsSolarArea);
            // The area is positioned at the centre of the offset outline.
            solarArea.Transformation.MoveTo(polygon.GetCenter());
            document.Insert(solarArea, foil, undoText);
        }
    }
    public class ToolAreaRectangle : ToolRectangle, IPolyAreaToolExtended
    {
        readonly CyCore.Collections.BasePropertiesCollList _propsSolarArea;
        Plane _referencePlane;
        double _distance;

        public ToolAreaRectangle(Document doc, BFoil foil) : base(doc, foil, Resources.Strings.strSolarAreaSingular)
        {
            restrictToWorkingPlane = false;
            _propsSolarArea = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarArea));
            if (_propsSolarArea.Count == 0)
            {
                _propsSolarArea.Add(new SolarAreaProperties());
            }
            // The category is looked up with the list's first entry, not with the typed
            // SolarAreaProperties as in ToolAreaPolygon.
            string strCategory = GlobalConfig.GetCategoryName(CyConfigCategoryType.UserObjects, _propsSolarArea[0]);
            CyConfigCategory category = GlobalConfig.Categories[strCategory];
            if (category != null)
            {
                _distance = category.GetValue<double>("Distance", 0);
            }
            cursor = new CursorArea(this, true);
        }

        public Plane ReferencePlane
        {
            get { return _referencePlane; }
        }

        public override CyCore.Collections.BasePropertiesCollList Properties
        {
            get { return _propsSolarArea; }
        }
        protected override Result TransferPoint(Vector3 point)
        {
            if (base.TransferPoint(point) == Result.End && Points.Count >= 2)
            {
                // The area is placed at the midpoint of the two clicked corners. For example,
                // (0,0,0) and (4,2,0) give (2,1,0).
                Vector3 position = Points[0].MidPoint(Points[1]);

                SolarAreaProperties props = _propsSolarArea.GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties;
                if (props == null)
                {
                    // Without a SolarAreaProperties in the list, the tool reports an error and
                    // inserts nothing.
                    return Result.Error;
                }

                if (_referencePlane == null)
                {
                    // With no picked plane, the rectangle is built in the XY plane.
                    _referencePlane = Plane.planeXY;
                }
                Poly3 polygon = Poly3.CreateShapeRectangular(new Vector3(Points[0]), new Vector3(Points[1]), _referencePlane.Normal);
                polygon.MoveEdgesParallel(_distance, _referencePlane);
                // The single rectangle replaces any contour already stored in the shared
                // properties.
                props.Contour.Contours.Clear();
                props.Contour.Contours.Add(polygon);

                PartsList.SolarPlantPartsListProperties partsProps = _propsSolarArea.GetTypedObject(typeof(PartsList.SolarPlantPartsListProperties)) as PartsList.SolarPlantPartsListProperties;
                if (partsProps == null)
                {
                    partsProps = new PartsList.SolarPlantPartsListProperties(typeof(CyAEC.Elements.BaseSolarPlant));
                    _propsSolarArea.Add(partsProps);
                }

                CyGUI.Base.CyDialogDefaultsEventArgs configCatParams = new CyGUI.Base.CyDialogDefaultsEventArgs();
                configCatParams.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.FileParameters, partsProps), true];

                BaseSolarArea solarArea = new BaseSolarArea(document, _propsSolarArea);
                solarArea.Transformation.MoveTo(position);
                document.Insert(solarArea, foil, undoText);
                return Result.End;
            }
            if (Count == 1)
            {
                optionsControl = new DistanceOptionsControl(this);
            }
            return Result.OK;
        }

        public override void OnDataReceived(Result result)
        {
            // Only a picked Plane is handled here. It replaces the constraints and sets the plane
            // used for the rectangle and its preview.
            if (resultingObject is Plane)
            {
                _referencePlane = resultingObject as Plane;
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(new ToolConstraintPlane(_referencePlane));
            }
            base.OnDataReceived(result);
        }

        public Poly3 CreatePolygon(Vector3 point)
        {
            if (Points.Count == 1 && point != null && !Points[0].NearEqual(point))
            {
                if (_referencePlane == null)
                {
                    _referencePlane = Plane.planeXY;
                }
                Poly3 poly = Poly3.CreateShapeRectangular(new Vector3(Points[0]), new Vector3(point), _referencePlane.Normal);
                poly.MoveEdgesParallel(_distance, _referencePlane);
                return poly;
            }
            return null;
        }

        #region IPolyAreaToolExtended Members

        public double Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public SolarAreaProperties AreaProps
        {
            get
            {
                return _propsSolarArea.GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties;
            }
        }

        #endregion
    }
}
