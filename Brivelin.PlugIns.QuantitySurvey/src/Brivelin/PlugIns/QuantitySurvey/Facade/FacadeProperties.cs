/*
 * Collects the walls that make up one facade around a selected wall and turns them into a
 * front-view drawing with area figures. The constructor runs the collection once: walls on the
 * same story whose center-line planes coincide with the selected wall's and which share a wall
 * from adjacent stories, plus coplanar walls on other stories whose top-view boxes overlap it.
 * GetDisplayList then walks the collected walls, picks one outer side per wall, and rotates the
 * faces lying in the reference plane flat. It returns them as display polygons. Along the way it
 * adds opening and wall areas to the fields and to facadeWallInfos, and each call adds to these
 * totals rather than resetting them. The facade name comes from the first chosen side's normal
 * combined with the document's north arrow rotation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;

using Strings = Brivelin.PlugIns.QuantitySurvey.Resources.Strings;

namespace Brivelin.PlugIns.QuantitySurvey.Facade
{
    [Serializable]
    [ClassVersion(0)]
    public class FacadeProperties: CyDialogData, ICyDialogPageProvider
    {
        #region Fields
        /// <summary>
        /// Wall the facade is built around; when null the constructor collects nothing. It is
        /// readonly and not copied by CopyFieldsTo, so copies and deserialized instances leave it
        /// null.
        /// </summary>
        private readonly BaseWall selectedWall;
        private double facadeArea;
        private double openingsArea;
        private Bitmap facadePicture;
        /// <summary>
        /// Filled by GetDisplayList with one entry per face polygon that lies in the facade's
        /// reference plane, together with the facade name.
        /// </summary>
        private FacadeWallInfoCollection facadeWallInfos;
        private List<BaseWall> walls;
        /// <summary>
        /// Guids of the walls added to walls, appended in the same steps, so both lists grow
        /// together during collection.
        /// </summary>
        private List<Guid> wallsAlreadyTaken;
        #endregion

        #region Constructors
        public FacadeProperties(BaseWall selectedBaseWall)
        {
            selectedWall = selectedBaseWall;
            facadeArea = 0;
            openingsArea = 0;
            walls = new List<BaseWall>();
            wallsAlreadyTaken = new List<Guid>();
            facadeWallInfos = new FacadeWallInfoCollection();
            // A 1x1 placeholder gives CopyFieldsTo a non-null image to duplicate before any real
            // picture is assigned.
            facadePicture = new Bitmap(1, 1);

            // Collection happens here, against the active document's environment, so the wall set
            // is fixed when the object is created.
            CollectFacadeWalls();
        }
        public FacadeProperties(FacadeProperties source)
        {
            if(null == source)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'TemplateProperties' object using a null reference.");
            }

            // The copy gets duplicated lists and bitmap, but selectedWall stays null because it is
            // readonly and CopyFieldsTo does not touch it.
            source.CopyFieldsTo(this);
        }
        
        /// <summary>
        /// Reads nothing from info, so every field keeps its default; GetObjectData likewise writes
        /// nothing.
        /// </summary>
        protected FacadeProperties(SerializationInfo info, StreamingContext context)
        {
        }
        #endregion

        #region Properties
        public List<BaseWall> Walls
        {
            get { return walls; }
            set { walls = value; }
        }
        public FacadeWallInfoCollection FacadeWallInfos
        {
            get { return facadeWallInfos; }
            set { facadeWallInfos = value; }
        }
        public double FacadeArea
        {
            get { return facadeArea; }
            set { facadeArea = value; }
        }
        public Bitmap FacadePicture
        {
            get { return facadePicture; }
            set { facadePicture = value; }
        }
        public double OpeningsArea
        {
            get { return openingsArea; }
            set { openingsArea = value; }
        }
        public List<Guid> WallsAlreadyTaken
        {
            get { return wallsAlreadyTaken; }
            set { wallsAlreadyTaken = value; }
        }
        #endregion

        /// <summary>
        /// Rejects null and any destination that is not a FacadeProperties; copying onto itself
        /// returns early since there is nothing to transfer.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if(null == destination)
                throw new BaseArgumentNullException("destination");
            if(this == destination)
                return;

            FacadeProperties facadePropertiesDestination = destination as FacadeProperties;
            if(null == facadePropertiesDestination)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'TemplateProperties'.");

            CopyFieldsTo(facadePropertiesDestination);
        }
        /// <summary>
        /// Creates a page bound to this instance and adds it under the parent page node when one is
        /// given, otherwise at the container's top level; returns false only for null args.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (null == args)
                return false;

            FacadePropertiesPage facadePropertiesPage = new FacadePropertiesPage();
            facadePropertiesPage.SetDataReference(this);
            facadePropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgQuantities32");

            if (null != args.ParentPageNode)
                args.ParentPageNode.PageNodes.Add(facadePropertiesPage);
            else
                args.PageContainer.PageNodes.Add(facadePropertiesPage);

            return true;
        }
        /// <summary>
        /// Delegates to the copy constructor, so the clone has its own lists and bitmap but shares
        /// the wall objects.
        /// </summary>
        public override object Clone()
        {
            return (new FacadeProperties(this));
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
        private void CollectFacadeWalls()
        {
            if(null != selectedWall)
            {
                walls.Add(selectedWall);
                // The selected wall goes first, so in GetDisplayList it sets the facade name and
                // reference plane whenever it has a usable outer side.
                wallsAlreadyTaken.Add(selectedWall.ObjectGuid);

                BEnvironment bEnvironment = AECManager.GetEnvironment(Application.ActiveDocument);
                // Without an environment only the selected wall is kept.
                if (bEnvironment == null)
                    return;

                foreach (var baseWall in bEnvironment.GetObjects(ObjectSearchScope.CurrentStory, selectedWall.ParentStory, typeof(BaseWall)).OfType<BaseWall>())
                {
                    if (selectedWall.ObjectGuid != baseWall.ObjectGuid)
                    {
                        // Center lines are compared as planes with a 0.001 tolerance, both as-is
                        // and with the other plane inverted, so a wall whose plane faces the
                        // opposite way still matches.
                        Plane cenSelectedWall = new Plane(selectedWall.CenterLine, 2);
                        Plane cen = new Plane(baseWall.CenterLine, 2);
                        Plane cen2 = new Plane(cen);
                        cen2.Invert();
                        if (cenSelectedWall.EqualsEx(cen, 0.001) || cenSelectedWall.EqualsEx(cen2, 0.001))
                        {
                            // Being coplanar is not enough on the selected wall's own story; the
                            // wall must also pass the shared-neighbour test in
                            // isConnectedOrConnectedTo.
                            if (isConnectedOrConnectedTo(selectedWall, baseWall))
                            {
                                walls.Add(baseWall);
                                wallsAlreadyTaken.Add(baseWall.ObjectGuid);
                            }
                        }
                    }
                }
               
                // Every other story of the same building is searched with the
                // bounding-box-plus-plane test in GetFacadeWallsOfStory instead.
                foreach (var baseStory in selectedWall.ParentStory.Building.Stories.Cast<BStory>().Where(b => selectedWall.ParentStory != b))
                {
                    List<BaseWall> baseWallList = GetFacadeWallsOfStory(selectedWall, baseStory);
                    walls.AddRange(baseWallList);
                    foreach (var wall in baseWallList)
                    {
                        wallsAlreadyTaken.Add(wall.ObjectGuid);
                    }                    
                }

            }
        }
        /// <summary>
        /// Lists and the bitmap are duplicated so later edits to one instance's lists do not show
        /// in the other; the BaseWall objects inside the lists are shared references.
        /// </summary>
        private void CopyFieldsTo(FacadeProperties destination)
        {
            destination.facadeArea = facadeArea;
            destination.openingsArea = openingsArea;
            destination.facadePicture = new Bitmap(facadePicture);
            destination.walls = new List<BaseWall>(walls);
            destination.wallsAlreadyTaken = new List<Guid>(wallsAlreadyTaken);
            destination.facadeWallInfos = new FacadeWallInfoCollection(facadeWallInfos);
        }
        /// <summary>
        /// Two-stage filter over the walls of one story: first keep walls whose top-view bounding
        /// box overlaps the selected wall's, then keep those whose center-line plane matches it
        /// within 0.001 in either orientation. Returns null when there is no environment and an
        /// empty list when the story has no walls.
        /// </summary>
        private static List<BaseWall> GetFacadeWallsOfStory(BaseWall selectedBaseWall, BStory story)
        {
            BEnvironment bEnvironment = AECManager.GetEnvironment(Application.ActiveDocument);
            if (bEnvironment == null)
                return null;

            BaseObjectCollList storyWalls = bEnvironment.GetObjects(ObjectSearchScope.CurrentStory, story, typeof(BaseWall));
            if (storyWalls == null || storyWalls.Count == 0)
                return new List<BaseWall>();

            List<BaseWall> overlappingWalls = new List<BaseWall>();
            BBox2 selectedWallBox = selectedBaseWall.TopViewEdges.GetBBox();
            foreach (BaseWall wall in storyWalls.OfType<BaseWall>())
            {
                BBox2 wallBox = wall.TopViewEdges.GetBBox();
                // Containment is tested both ways so a small box inside a large one is caught
                // whichever wall is larger; the intersection test is also run in both directions.
                if (selectedWallBox.IsInside(wallBox) || wallBox.IsInside(selectedWallBox) || selectedWallBox.Intersect(wallBox) || wallBox.Intersect(selectedWallBox))
                    overlappingWalls.Add(wall);
            }

            List<BaseWall> facadeWalls = new List<BaseWall>();
            foreach (BaseWall wall in overlappingWalls)
            {
                Plane wallPlane = new Plane(wall.CenterLine, 2);
                Plane selectedWallPlane = new Plane(selectedBaseWall.CenterLine, 2);
                Plane selectedWallPlaneInverted = new Plane(selectedWallPlane);
                selectedWallPlaneInverted.Invert();
                if (wallPlane.EqualsEx(selectedWallPlane, 0.001) || wallPlane.EqualsEx(selectedWallPlaneInverted, 0.001))
                    facadeWalls.Add(wall);
            }
            return facadeWalls;
        }

        /// <summary>
        /// Get connected walls
        /// </summary>
        /// <param name="selectedBaseWall">Selected Wall</param>
        /// <param name="checkedWall"> wall to check</param>
        private static bool isConnectedOrConnectedTo(BaseWall selectedBaseWall, BaseWall checkedWall)
        {
            List<BaseWall> walls = new List<BaseWall>();
            var possibleConnections = new List<BaseWall>();
            // Gathers the walls returned by GetWallsFromAdjacentStory for both values of the
            // second flag, first for the selected wall and then for the checked wall; a null
            // result adds nothing.
            var walls2 = selectedBaseWall.GetWallsFromAdjacentStory(null, true, true);
            if (walls2 != null)
                walls.AddRange(walls2.ToArray());
            walls2 = selectedBaseWall.GetWallsFromAdjacentStory(null, false, true);
            if (walls2 != null)
                walls.AddRange(walls2.ToArray());
            walls2 = checkedWall.GetWallsFromAdjacentStory(null, true, true);
            if (walls2 != null)
                possibleConnections.AddRange(walls2.ToArray());
            walls2 = checkedWall.GetWallsFromAdjacentStory(null, false, true);
            if (walls2 != null)
                possibleConnections.AddRange(walls2.ToArray());
            // True when at least one wall from the selected wall's set also appears in the checked
            // wall's set, using the list's Contains equality; an empty set on either side gives
            // false.
            return walls.Any(possibleConnections.Contains);

        }
        /// <summary>
        /// Builds the front-view polygons for every collected wall and accumulates openingsArea,
        /// facadeArea and facadeWallInfos entries as a side effect. The first wall with a usable
        /// outer side fixes the facade name and the reference plane that all faces are measured
        /// against.
        /// </summary>
        public List<FrontViewDisplayItem> GetDisplayList()
        {
            List<FrontViewDisplayItem> itemsList = new List<FrontViewDisplayItem>();
            bool isFacadeNameSet = false;
            Plane firstPlane = null;
            foreach(BaseWall baseWall in walls)
            {
                WallSide outsideWallSide = null;
                
                {
                    // Picks the first side that has segments and is either outside as a whole or
                    // mixes inside and outside segments; sides without segments are skipped, and a
                    // wall with no such side adds nothing.
                    foreach(WallSide wallSide in baseWall.WallSides.OfType<WallSide>())
                    {
                        if(wallSide.Segments.Count > 0)
                        {
                            if(wallSide.IsOutside())
                            {
                                outsideWallSide = wallSide;
                                break;
                            }
                            else
                            {
                                bool isAnySegmentInside = false;
                                bool isAnySegmentOutside = false;
                                foreach(WallSegment wallSegment in wallSide.Segments)
                                {
                                    if(wallSegment.IsInside)
                                        isAnySegmentInside = true;
                                    else
                                        isAnySegmentOutside = true;
                                }
                                // A side whose segments are all inside, or all outside while
                                // IsOutside is false, is passed over.
                                if(isAnySegmentInside && isAnySegmentOutside)
                                {
                                    outsideWallSide = wallSide;
                                    break;
                                }
                            }
                        }
                    }
                }

                if(null != outsideWallSide)
                {
                    Vector3 normal = outsideWallSide.GetNormal();
                    if(!isFacadeNameSet)
                    {
                        facadeWallInfos.FacadeName = GetFacadeName(normal);
                        isFacadeNameSet = true;
                    }

                    bool isOtherNormalWall = false;
                    // The reference plane runs through the first segment's start point with that
                    // side's normal. A later side whose plane lies more than 0.001 from it, for
                    // example a parallel side set back by 0.3, is flagged isOtherNormalWall.
                    if(null == firstPlane)
                        firstPlane = new Plane(normal, new Vector3(outsideWallSide.FirstSegment.p1));
                    else
                    {
                        Plane walSidePlane = new Plane(normal, new Vector3(outsideWallSide.FirstSegment.p1));
                        if(Math.Abs(firstPlane.GetDistance(walSidePlane.GetPointInPlane())) > 0.001)
                            isOtherNormalWall = true;
                    }

                    // Finds the position of the chosen side within WallSides, because
                    // GetWallSideFacePolys takes a side index rather than the side itself.
                    int wallSideIndex = -1;
                    bool isFound = false;
                    foreach(WallSide wallSide in baseWall.WallSides)
                    {
                        wallSideIndex++;
                        if(wallSide == outsideWallSide)
                        {
                            isFound = true;
                            break;
                        }
                    }
                    if(isFound)
                    {
                        #region AreaCalculations
                        double openingsAreaTmp;
                        // When IsOpeningDisregarded is false, only openings larger than
                        // DisregardedOpeningSize are counted. With a size of 0.5 and openings of
                        // 0.4 and 1.2, only 1.2 is counted; otherwise every opening counts. Doors,
                        // windows, window constructions, cut-outs and holes all contribute their
                        // Complex contour area.
                        if(!QuantitySurvey.PrintSelection.IsOpeningDisregarded)
                        {
                            openingsAreaTmp = (from door in baseWall.Children.OfType<BaseDoor>() where (door.GetArea(BaseOpening.OpeningContourType.Complex) > QuantitySurvey.PrintSelection.DisregardedOpeningSize) select door).Sum(door => door.GetArea(BaseOpening.OpeningContourType.Complex));
                            openingsAreaTmp += (from window in baseWall.Children.OfType<BaseWindow>() where (window.GetArea(BaseOpening.OpeningContourType.Complex) > QuantitySurvey.PrintSelection.DisregardedOpeningSize) select window).Sum(window => window.GetArea(BaseOpening.OpeningContourType.Complex));
                            openingsAreaTmp += (from windowConstruction in baseWall.Children.OfType<BaseWindowConstruction>() where (windowConstruction.GetArea(BaseOpening.OpeningContourType.Complex) > QuantitySurvey.PrintSelection.DisregardedOpeningSize) select windowConstruction).Sum(windowConstruction => windowConstruction.GetArea(BaseOpening.OpeningContourType.Complex));
                            openingsAreaTmp += (from cutOut in baseWall.Children.OfType<BaseCutOut>() where (cutOut.GetArea(BaseOpening.OpeningContourType.Complex) > QuantitySurvey.PrintSelection.DisregardedOpeningSize) select cutOut).Sum(cutOut => cutOut.GetArea(BaseOpening.OpeningContourType.Complex));
                            openingsAreaTmp += (from hole in baseWall.Children.OfType<BaseHole>() where (hole.GetArea(BaseOpening.OpeningContourType.Complex) > QuantitySurvey.PrintSelection.DisregardedOpeningSize) select hole).Sum(hole => hole.GetArea(BaseOpening.OpeningContourType.Complex));
                        }
                        else
                        {
                            openingsAreaTmp = (from door in baseWall.Children.OfType<BaseDoor>() select door.GetArea(BaseOpening.OpeningContourType.Complex)).Sum();
                            openingsAreaTmp += (from window in baseWall.Children.OfType<BaseWindow>() select window.GetArea(BaseOpening.OpeningContourType.Complex)).Sum();
                            openingsAreaTmp += (from windowConstruction in baseWall.Children.OfType<BaseWindowConstruction>() select windowConstruction.GetArea(BaseOpening.OpeningContourType.Complex)).Sum();
                            openingsAreaTmp += (from cutOut in baseWall.Children.OfType<BaseCutOut>() select cutOut.GetArea(BaseOpening.OpeningContourType.Complex)).Sum();
                            openingsAreaTmp += (from hole in baseWall.Children.OfType<BaseHole>() select hole.GetArea(BaseOpening.OpeningContourType.Complex)).Sum();
                        }
                        // Added once per wall, no matter how many faces of that wall end up in the
                        // drawing.
                        openingsArea += openingsAreaTmp;
                        #endregion
                        
                        // The two boolean arguments are swapped when the side lies off the
                        // reference plane.
                        Poly3ExList faceWallList = isOtherNormalWall ? baseWall.GetWallSideFacePolys(wallSideIndex, 0, true, false) : baseWall.GetWallSideFacePolys(wallSideIndex, 0, false, true);
                        Poly3ExList faceWallList2 = new Poly3ExList();
                        foreach(Poly3Ex wallPoly3Ex in faceWallList)
                        {
                            Plane wallContourPlane = wallPoly3Ex.Contours[0].GetPolygonPlane();
                            // Only faces whose outer contour plane matches the reference plane in
                            // normal and D within 0.001 are drawn and measured; the rest are
                            // dropped.
                            if (wallContourPlane.Normal.NearEqual(firstPlane.Normal, 0.001) && Util.NearEqual(wallContourPlane.D, firstPlane.D, 0.001))
                            {
                                // Turns the face into the XY plane. For a normal along +X,
                                // angleToRotateOnZ is -90, so the face is turned by +90 degrees
                                // about Z and then 90 about X. The x and y extents then read as
                                // length and height.
                                double angleToRotateOnZ = -Util.RadiansToDegrees(new Vector2(firstPlane.Normal).Angle) - 90;
                                wallPoly3Ex.Rotate(new Vector3(), Vector3.unitZ, -Util.DegreesToRadians(angleToRotateOnZ));
                                wallPoly3Ex.Rotate(new Vector3(), Vector3.unitX, Util.DegreesToRadians(90));
                                faceWallList2.Add(wallPoly3Ex);

                                FacadeWallInfo facadeWallInfo = new FacadeWallInfo();
                                facadeWallInfo.Name = baseWall.ItemDescription;
                                // Length and height are the X and Y extents of the rotated outer
                                // contour.
                                facadeWallInfo.Length = wallPoly3Ex.Contours[0].GetPointMax(Util.AxisType.X).x - wallPoly3Ex.Contours[0].GetPointMin(Util.AxisType.X).x;
                                facadeWallInfo.Height = wallPoly3Ex.Contours[0].GetPointMax(Util.AxisType.Y).y - wallPoly3Ex.Contours[0].GetPointMin(Util.AxisType.Y).y;
                                #region AreaCalculations
                                double wallAreaTmp;
                                wallAreaTmp = wallPoly3Ex.Contours[0].Area;
                                // Doors whose level equals their parent's level within 0.00001
                                // have their area added back onto the contour area.
                                wallAreaTmp += (from door in baseWall.Children.OfType<BaseDoor>() where (Math.Abs(door.Level - door.Parent.Level) < 0.00001) select door.GetArea(BaseOpening.OpeningContourType.Complex)).Sum();

                                // Area subtracts the whole wall's opening total from each face.
                                // With a contour of 10, a door of 2 at the wall's level and
                                // openings of 3, Area is 9 and FullArea is 12.
                                facadeWallInfo.Area = wallAreaTmp - openingsAreaTmp;
                                facadeWallInfo.FullArea = wallAreaTmp;
                                facadeWallInfos.FacadeWallInfos.Add(facadeWallInfo);
                                // The facade total uses the full area, before openings are
                                // subtracted.
                                facadeArea += wallAreaTmp;
                                #endregion
                            }
                        }                        
                        
                        for (int i = 0; i < faceWallList2.Count; i++ )
                        {

                            Poly3Ex wallPoly3Ex = faceWallList2[i];
                            for (int j = 0; j < wallPoly3Ex.Contours.Count; j++ )
                            {
                                // The first contour is filled with the configured print colour.
                                // Later contours are filled white and are added after it in the
                                // list.
                                V2DPolygon v2DPolygon = j == 0 ? 
                                    new V2DPolygon(new Poly2(wallPoly3Ex.Contours[0], Util.AxisType.Z), new HatchFillProperties(FillStyle.FilledWithHatch, QuantitySurvey.PrintSelection.FillColor),
                                                new LineProperties(), V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Movable) : 
                                    new V2DPolygon(new Poly2(wallPoly3Ex.Contours[j], Util.AxisType.Z), new HatchFillProperties(FillStyle.FilledWithHatch, Color.White),
                                                new LineProperties(), V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Movable);
                                itemsList.Add(new FrontViewDisplayItem(v2DPolygon, false));
                            }
                        }
                        
                    }
                    
                }
            }

            return itemsList;
        }
        private static double GetNorthArrowRotation()
        {
            // Takes the rotation of the first north arrow in the active document whose properties
            // are NorthArrowProperties, or 0 when there is none; the caller treats the value as
            // radians.
            return (from nor in Application.ActiveDocument.FoilShell.BaseObjectList.OfType<BNorthArrow>().Select(north => north.Properties.GetTypedObject(typeof(NorthArrowProperties))) where nor is NorthArrowProperties select nor as NorthArrowProperties).Select(north => north.Rotation).FirstOrDefault();
        }
        private static string GetFacadeName(Vector3 vector)
        {
            // The normal's angle in degrees is shifted by 90 plus the north rotation, then wrapped
            // once into the 0 to 360 range. A normal at 0 with no north arrow gives 90, which
            // names the east facade, and -30 becomes 330.
            double wallFacadeAngle = Util.RadiansToDegrees(vector.Angle);

            wallFacadeAngle += 90 + Util.RadiansToDegrees(GetNorthArrowRotation());

            if (wallFacadeAngle < 0)
                wallFacadeAngle += 360;
            if (wallFacadeAngle > 360)
            {
                wallFacadeAngle -= 360;
            }

            return GetFacadeName(wallFacadeAngle);
        }
        private static string GetFacadeName(double angle)
        {
            // Rounds to the nearest multiple of 45 using the integer remainder, so a remainder of
            // 23 or more rounds up. 100 gives 2 with remainder 10, so 90 (east); 160 gives 3 with
            // remainder 25, so 180 (north).
            int closestDirection = Convert.ToInt32(angle)/45;
            if (Convert.ToInt32(angle) % 45 >= 22.5)
                closestDirection++;
            closestDirection *= 45;

            switch (closestDirection)
            {
                case 0:
                // Angles near 360, for example 350 which rounds up to 360, name the same facade as
                // 0.
                case 360:
                    return Strings.strSouth + "-" + Strings.strFacade;
                case 45:
                    return Strings.strSouthEast + "-" + Strings.strFacade;
                case 90:
                    return Strings.strEast + "-" + Strings.strFacade;
                case 135:
                    return Strings.strNorthEast + "-" + Strings.strFacade;
                case 180:
                    return Strings.strNorth + "-" + Strings.strFacade;
                case 225:
                    return Strings.strNorthWest + "-" + Strings.strFacade;
                case 270:
                    return Strings.strWest + "-" + Strings.strFacade;
                case 315:
                    return Strings.strSouthWest + "-" + Strings.strFacade;
                default:
                    break;
             };
            // Reached when the rounded angle is none of the listed multiples of 45, giving an
            // empty name.
            return string.Empty;
        }
    }
}
