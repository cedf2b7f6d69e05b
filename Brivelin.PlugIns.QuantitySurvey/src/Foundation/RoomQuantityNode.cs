/*
 * Computes a room's quantities and the detail rows that go with them. GetQuantities takes the
 * outline length, floor area, volume and story height. It starts the ceiling area from the floor
 * area and subtracts the inner contours of the story ceiling's downward faces that lie in or
 * overlap the room. It then appends info rows for the room, each floor layer and each wall segment
 * bounding the room, and collects the same values in roomFeatures. CreateElementInfo only reads
 * the fields GetQuantities stored, so GetQuantities has to run first for the row to describe the
 * current room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Wall = Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using static Brivelin.CyMath.Util;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;

namespace Foundation
{
    class RoomQuantityNode : QuantityNode, IQuantityNode
    {
        #region private members
        /// <summary>
        /// Starts equal to the floor area in GetQuantities and is then reduced by the ceiling
        /// openings that fall in the room.
        /// </summary>
        private double ceilingArea;
        private string layerName = string.Empty;
        private string roomName = string.Empty;
        private string storyName = string.Empty;
        private string building = string.Empty;
        /// <summary>
        /// Flat list of floor layer groups of five entries followed by wall segment groups of four
        /// entries; CreateElementInfo appends it after the six fixed room entries.
        /// </summary>
        private AnyBaseInformation roomFeatures = new AnyBaseInformation();
        #endregion

        #region public members
        public RoomQuantityNode()
            : base(typeof(BRoom), typeof(BStory))
        {
            this.name = Brivelin.CyAEC.ResourceHelper.GetString("strRoomSingular");
        }

        /// <summary>
        /// Falls back to the base name when the element is not a BRoom or has no Props.
        /// </summary>
        public override string GetName(Brivelin.CyCore.IBaseObject element)
        {
            var baseRoom = element as BRoom;
            if (baseRoom == null || baseRoom.Props == null)
                return base.GetName(element);

            return baseRoom.Props.ObjectName;
        }

        /// <summary>
        /// Properly abbreviated name of a quantity
        /// </summary>
        public override string AreaExpression
        {
            get
            {
                return Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strFloorArea");
            }
        }

        /// <summary>
        /// Elements that are not a BRoom leave every field as it was.
        /// </summary>
        public override void GetQuantities(Brivelin.CyCore.IBaseObject element)
        {

            var baseRoom = element as BRoom;
            if (baseRoom == null)
                return;

            // roomName copies the resolved name so CreateElementInfo can build the identifier from
            // it.
            this.name = GetName(element);
            this.building = baseRoom.Building.Props.ObjectName;
            this.storyName = baseRoom.Story.Props.ObjectName;
            this.roomName = this.name;
            this.length = baseRoom.GetLength();
            // default(BRoom.AreaType) is the enum's zero value; a null result gives area 0, and
            // the ceiling area then starts at 0 too.
            var res = baseRoom.GetAreaResult(default(BRoom.AreaType));
            this.area = res == null ? 0.0 : res.Area;
            // Example: floor area 20 with one ceiling opening of 2 fully inside the room leaves a
            // ceiling area of 18.
            this.ceilingArea = this.area;

            var stoCeiling = baseRoom.Story.GetCeiling();
            if (stoCeiling != null)
            {
                var ceilingPolygons = new List<Poly2Ex>();
                var solids = stoCeiling.Solids;
                foreach (Brivelin.CySolid.Solid solid in solids)
                {
                    var facesPolys = solid.FacesPolys();
                    foreach (var facesPoly in facesPolys)
                    {
                        var plane = facesPoly.GetPolygonPlane();
                        // Only faces whose normal points straight down count as the ceiling
                        // underside. Every such face found is kept, so with several solids each
                        // underside is used.
                        if (plane.Normal.NearEqual(Vector3.unitZ.Inverted()))
                            ceilingPolygons.Add(facesPoly.Flatten(Brivelin.CyMath.Util.PlaneType.XY));
                    }
                }
                foreach (var ceilingPolygon in ceilingPolygons)
                {
                    // Contour 0 is skipped and only contours from index 1 on are subtracted; a
                    // face with a single contour changes nothing. With three contours, indices 1
                    // and 2 are checked.
                    if (ceilingPolygon.ContourCount > 1)
                    {
                        for (int i = 1; i < ceilingPolygon.Contours.Count; i++)
                        {
                            // in case of contour fits in room, ceiling area will decrease
                            if (ceilingPolygon.Contours[i].IsInside(baseRoom.Contour))
                                this.ceilingArea -= ceilingPolygon.Contours[i].Area;
                                // in case of contours are intersecting, ceiling area will take an intersection
                            else if (ceilingPolygon.Contours[i].IsIntersecting(baseRoom.Contour))
                            {
                                // The opening's edges are clipped against the room contour and
                                // closed into polygons with the NonZero winding rule, so only the
                                // part of the opening inside the room is subtracted.
                                var line2List = new Line2List(ceilingPolygon.Contours[i].GetEdges());
                                var clippedLines = baseRoom.Contour.CreateClippedLines(line2List, true);
                                var polygons = clippedLines.CreatePolygons(true, WindingRule.NonZero);

                                // Every resulting polygon is subtracted, so an opening that the
                                // clip splits into several pieces reduces the area by all pieces,
                                // and a clip that yields none subtracts nothing.
                                foreach (var polygon in polygons)
                                    ceilingArea -= polygon.Area;
                            }
                        }
                    }
                    // in case of contours are outside each other, do nothing
                }
            }

            // The volume comes from the room and the height from its story, not from the floor or
            // ceiling geometry.
            this.volume = baseRoom.GetVolume();
            this.height = baseRoom.Story.Height;

            //Is room has floor
            int layerCount = baseRoom.Floor.Layout.Layers.Count;
            // With no floor layers the method returns before any element info, floor rows or wall
            // rows are appended. roomFeatures is cleared first, so nothing an earlier call left
            // remains.
            roomFeatures.FeatureList.Clear();
            if (layerCount <= 0)
                return;

            // Example: room "Kitchen", building "House", story "Ground" gives "Kitchen (House /
            // Ground)"; CreateElementInfo builds the same string.
            string identifier = this.roomName + " (" + this.building + " / " + this.storyName + ")";
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier"), identifier);
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strOutline"), CreateUnitFromValue(length, UnitType.LengthUnit, AddUnit));
            // Rows come out in a fixed order: identifier, outline, area and volume, ceiling area,
            // floor description, then area and volume again.
            AppendAreaAndVolumeInfo(2);
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.Resources.Strings.strCeilingArea, CreateUnitFromValue(this.ceilingArea, UnitType.AreaUnit, AddUnit));
            AppendElementInfo(baseRoom.Floor.ItemDescription, string.Empty);
            AppendAreaAndVolumeInfo(1);
            roomFeatures.FeatureList.Clear();
            for (int j = 0; j < layerCount; j++)
            {
                var mat = baseRoom.Floor.Layout.Layers[j].Material;
                double width = baseRoom.Floor.Layout.Layers[j].Width;
                var layer = baseRoom.Floor.Layout.Layers[j];
                this.layerName = layer.Name;
                // The layer volume is the floor area times the layer thickness, e.g. 20 × 0.05 =
                // 1.0.
                double volume = this.area * width;
                var extraInfo = new AnyBaseInformation();

                string value = this.layerName + " / " + mat.Name;
                value += " (" + Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strThickness") + " = ";
                value += CreateUnitFromValue(width, UnitType.LengthUnit, AddUnit);
                value += " / ";
                value += Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") + " = ";
                value += CreateUnitFromValue(volume, UnitType.VolumeUnit, AddUnit) + ")";

                AppendElementInfo("", value);

                // Each layer adds five entries in this order: "Floor", layer name, material name,
                // thickness, volume.
                extraInfo.FeatureList.Add("Floor");
                extraInfo.FeatureList.Add(this.layerName);
                extraInfo.FeatureList.Add(mat.Name);
                extraInfo.FeatureList.Add(CreateUnitFromValue(width, UnitType.LengthUnit, AddUnit));
                extraInfo.FeatureList.Add(CreateUnitFromValue(volume, UnitType.VolumeUnit, AddUnit));

                roomFeatures.FeatureList.AddRange(extraInfo.FeatureList);
            }

            // The heading row for walls is appended even when no wall segment qualifies.
            Brivelin.CyCore.Collections.BaseObjectCollList wallList = baseRoom.GetWalls();	// Get all the resident wall of a Room.
            double wallAreaSum = 0.0;
            AppendElementInfo(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWalls"), "");
            foreach (BaseWall currentWall in wallList.OfType<BaseWall>())
            {
                // Walls are numbered by their 1-based position in the shared WallGuidList. IndexOf
                // gives -1 for a wall not in the list, so wallNumber becomes 0 and the wall is
                // skipped. A wall at index 3 gets number 4.
                int wallNumber = 1 + Brivelin.PlugIns.QuantitySurvey.QuantitySurvey.WallGuidList.IndexOf(currentWall.ObjectGuid);
                if (wallNumber < 1)
                    continue;
                var wallSegment = currentWall.GetRoomSegments();
                foreach (Wall.WallSegment rWall in wallSegment)
                {
                    // Only segments whose Reference is this very room object count, compared by
                    // reference and not by equality.
                    if (ReferenceEquals(rWall.Reference, baseRoom))
                    {
                        double areaWithDoorAndWindow = rWall.GetArea(true, true);
                        // Segments with no positive area add neither a row, nor entries, nor
                        // anything to the sum.
                        if (areaWithDoorAndWindow <= 0)
                            continue;

                        double wallLength = rWall.Length;
                        wallAreaSum += areaWithDoorAndWindow;

                        var wallName = string.Format(Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWall"), wallNumber);
                        var extraInfo = new AnyBaseInformation();
                        extraInfo.FeatureList.Add(wallName);
                        extraInfo.FeatureList.Add(CreateUnitFromValue(wallLength, UnitType.LengthUnit, AddUnit));

                        var wsFaceCoords = currentWall.GetWallSegmentFacePoly(rWall, true);
                        // The extra MaxValue and MinValue entries keep Min and Max from throwing
                        // on an empty point list. maxZ ends up as the vertical span of the first
                        // face polygon: for z from 0 to 2.75 it is 2.75.
                        double minZ = wsFaceCoords[0].Points.Cast<Vector3>().Select((Func<Vector3, double>)(c => c.z)).Concat(new double[] { double.MaxValue }).Min();
                        double maxZ = wsFaceCoords[0].Points.Cast<Vector3>().Select((Func<Vector3, double>)(c => c.z)).Concat(new double[] { double.MinValue }).Max() - minZ;
                        // Each segment adds four entries: name, length, height span, area.
                        extraInfo.FeatureList.Add(CreateUnitFromValue(maxZ, UnitType.LengthUnit, AddUnit));
                        extraInfo.FeatureList.Add(CreateUnitFromValue(areaWithDoorAndWindow, UnitType.AreaUnit, AddUnit));

                        string localValue = wallName + ": ";
                        localValue += Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strLength") + " ";
                        localValue += CreateUnitFromValue(wallLength, UnitType.LengthUnit, AddUnit);
                        localValue += " / ";
                        localValue += Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") + " ";
                        localValue += CreateUnitFromValue(areaWithDoorAndWindow, UnitType.AreaUnit, AddUnit);

                        AppendElementInfo("", localValue);

                        roomFeatures.FeatureList.AddRange(extraInfo.FeatureList);
                    }
                }
            }

            // The total row appears only when at least one segment contributed area.
            if (wallAreaSum > 0.0)
            {
                string totalWallArea = Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strTotalArea") + " ";
                totalWallArea += CreateUnitFromValue(wallAreaSum, UnitType.AreaUnit, AddUnit);

                AppendElementInfo("", totalWallArea);
            }
        }

        /// <summary>
        /// Builds one row: type name, identifier, height, floor area, ceiling area, volume, then
        /// roomFeatures. For example, 2 floor layers and 3 wall segments give 6 + 10 + 12 = 28
        /// entries; with no floor layers the row has only the six fixed entries.
        /// </summary>
        public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
        {

            AnyBaseInformation info = new AnyBaseInformation();
            info.FeatureList.Add(this.Type.Name);
            string identifier = this.roomName + " (" + this.building + " / " + this.storyName + ")";
            info.FeatureList.Add(identifier);
            info.FeatureList.Add(CreateUnitFromValue(this.height, UnitType.LengthUnit, AddUnit));
            info.FeatureList.Add(CreateUnitFromValue(this.area, UnitType.AreaUnit, AddUnit));
            info.FeatureList.Add(CreateUnitFromValue(this.ceilingArea, UnitType.AreaUnit, AddUnit));
            info.FeatureList.Add(CreateUnitFromValue(this.volume, UnitType.VolumeUnit, AddUnit));
            info.FeatureList.AddRange(this.roomFeatures.FeatureList);
            detInfList.Add(info);
        }
        #endregion
    }
}
