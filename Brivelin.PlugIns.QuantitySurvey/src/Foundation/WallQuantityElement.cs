/*
 * Builds a wall's quantity-survey report, made of its identifier, side lengths, face areas, total
 * area, volume and one material line per layer, as appended display info, and then flattens it
 * into a feature row. GetQuantities reads the wall and fills the length, height, depth and name
 * fields. It then walks the external and internal sides, summing face polygon areas, and finishes
 * with CalculateLayeredVolume and AppendLayerDetails. AppendLayerDetails refills LayerInfo, and
 * CreateElementInfo appends that after eight fixed entries, so GetQuantities must run first for
 * the row to describe the wall. Wall numbers come from the wall GUID's position in the shared
 * QuantitySurvey.WallGuidList.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Wall3 = Brivelin.CyAEC.Elements.Wall;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace Foundation
{
    /// <summary>
    /// Represents on building design Wall
    /// </summary>
    internal class WallQuantityElement : QuantityElement, IQuantityNode
    {
        /// <summary>
        /// Set only by the constructor that takes a BaseWall; the parameterless constructor leaves
        /// it unassigned.
        /// </summary>
        internal readonly BaseWall SourceWall;
        /// <summary>
        /// Wall measured by GetDimensions; each constructor sets it from the same value as
        /// SourceWall.
        /// </summary>
        private readonly BaseWall realWall;
        /// <summary>
        /// Flat per-layer feature entries, eight per layer, rebuilt by AppendLayerDetails and
        /// copied into the row by CreateElementInfo.
        /// </summary>
        internal AnyBaseInformation LayerInfo = new AnyBaseInformation();
        /// <summary>
        /// These three stay empty until GetQuantities has run for a wall.
        /// </summary>
        internal String WallLabel = String.Empty;
        internal String WallTypeDescription = String.Empty;
        internal String WallName = String.Empty;
        public WallQuantityElement() : base(typeof(BaseWall), typeof(BStory))
        {
            name = Brivelin.CyAEC.ResourceHelper.GetString("strWallSingular");
            this.realWall = this.SourceWall;
        }

        public WallQuantityElement(BaseWall wall) : base(typeof(BaseWall), typeof(BStory))
        {
            this.SourceWall = wall;
            name = Brivelin.CyAEC.ResourceHelper.GetString("strWallSingular");
            this.realWall = wall;
        }

        public override String AreaExpression { get { return ResourceHelper.GetString("strSideArea"); } }
        public override String LengthExpression { get { return ResourceHelper.GetString("strAxisLength"); } }
        public override String DepthExpression { get { return ResourceHelper.GetString("strThickness"); } }

        /// <summary>
        /// Fills the wall's fields and appends the display lines in order: identifier, axis length,
        /// then for each measured side its length, area and height, then total area, volume and the
        /// layer lines.
        /// </summary>
        public override void GetQuantities(IBaseObject element)
        {
            // Non-wall elements return before base.GetQuantities, so no field or display line
            // changes.
            BaseWall wall = element as BaseWall;
            if (wall == null)
            {
                return;
            }

            base.GetQuantities(element);

            // CreateElementInfo later reports these as length, height and thickness.
            length = wall.Length;
            height = wall.Height;
            depth = wall.Thickness;

            WallTypeDescription = Wall3.BaseWallProperties.GetTypeDescription((int)wall.Props.WallType);
            // The number is the one-based position of the wall's GUID, so the third GUID gives
            // "name 3"; a GUID absent from the list gives IndexOf -1 and so number 0.
            WallName = $"{name} {QuantitySurvey.WallGuidList.IndexOf(wall.ObjectGuid) + 1}";

            int number = 1 + QuantitySurvey.WallGuidList.IndexOf(wall.ObjectGuid);
            WallLabel = String.Format(ResourceHelper.GetString("strWall"), number);

            AppendElementInfo(ResourceHelper.GetString("strIdentifier"), WallLabel);
            AppendElementInfo("", ResourceHelper.GetString("strAxisLength") + " " + CreateUnitFromValue(wall.Length, UnitType.Length, AddUnit));

            double areaSum = 0;

            // Only external and internal faces are measured; faces at any other location add
            // nothing to the report.
            foreach (Wall3.WallSide wallSide in wall.WallSides.Where(c => c.Location == WallFaceLocation.External || c.Location == WallFaceLocation.Internal))
            {
                // A side with no segments prints nothing and adds nothing to areaSum.
                if (wallSide.Segments.Count > 0)
                {
                    // The side line runs from the first segment's start to the last segment's end;
                    // segments (0,0)-(2,0) and (2,0)-(5,0) give a length of 5.
                    Line2 sideLine = new Line2();

                    if (wallSide.FirstSegment != null)
                    {
                        sideLine.p1 = wallSide.FirstSegment.p1;
                        sideLine.p2 = wallSide.FirstSegment.p2;
                    }

                    if (wallSide.LastSegment != null)
                    {
                        sideLine.p2 = wallSide.LastSegment.p2;
                    }

                    double sideLineLength = sideLine.Length;
                    // Starts at MinValue so any measured face height replaces it; it stays
                    // MinValue when no room-facing face is found.
                    double areaSumMaxHeight = double.MinValue;
                    double sumSurface = 0;

                    // Outside sides sum every segment face fetched with false; other sides fetch
                    // room-facing segments with true and only those set the tallest height.
                    var outside = wallSide.IsOutside();
                    if(!outside)
                    {
                        foreach (Wall3.WallSegment wallSegment in wallSide.Segments)
                        {
                            if (wallSegment.Reference is BRoom)
                            {
                                Poly3Ex facePoly = wall.GetWallSegmentFacePoly(wallSegment, true);
                                if (facePoly != null)
                                {
                                    sumSurface += facePoly.Area;
                                    // Appending the sentinel keeps Min and Max from throwing on an
                                    // empty point list; only the face's first polygon is examined.
                                    double minZ = facePoly[0].Points.Cast<Vector3>().Select(p => p.z).Concat(new double[] { double.MaxValue }).Min();
                                    // This is the vertical span, top minus bottom, not an absolute
                                    // height: points with z from 0.1 to 2.6 give 2.5.
                                    double maxZ = facePoly[0].Points.Cast<Vector3>().Select(p => p.z).Concat(new double[] { double.MinValue }).Max() - minZ;
                                    if (areaSumMaxHeight < maxZ)
                                        areaSumMaxHeight = maxZ;
                                }
                            }
                            else
                            {
                                Poly3Ex facePoly = wall.GetWallSegmentFacePoly(wallSegment, false);
                                if (facePoly != null)
                                {
                                    sumSurface += facePoly.Area;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (Wall3.WallSegment wallSegment in wallSide.Segments)
                        {
                            Poly3Ex facePoly = wall.GetWallSegmentFacePoly(wallSegment, false);
                            if (facePoly != null)
                            {
                                sumSurface += facePoly.Area;
                            }
                        }
                    }

                    // External faces are labelled with strSideRight and internal faces with
                    // strSideLeft.
                    String wallSideText = wallSide.Location == WallFaceLocation.External ? ResourceHelper.GetString("strSideRight") : ResourceHelper.GetString("strSideLeft");
                    AppendElementInfo("", wallSideText + " " + CreateUnitFromValue(sideLineLength, UnitType.Length, AddUnit));

                    // Sums Height*Width of every window and window construction in the wall,
                    // whichever side they sit on; a 1.2×1.0 window plus a 2.0×0.9 construction
                    // give 3.0.
                    double sumOpeningArea = wall.Children.OfType<BaseWindow>().Sum(c => c.Height * c.Width) + wall.Children.OfType<BaseWindowConstruction>().Sum(c => c.Height * c.Width);

                    // Outside sides report the summed face area with the wall height.
                    if (outside)
                    {
                        AppendElementInfo("", "    " + Strings.strArea + " " + CreateUnitFromValue(sumSurface, UnitType.Area, AddUnit));
                        AppendElementInfo("", "    " + ResourceHelper.GetString("strHeight") + " " + CreateUnitFromValue(height, UnitType.Length, AddUnit));
                    }
                    else
                    {
                        // For a side of 5 with tallest face 2.5 and openings of 3, this gives 12.5
                        // - 3 = 9.5, which is positive, so the tallest face height is shown. The
                        // value only chooses the branch. With no room face, areaSumMaxHeight is
                        // still MinValue and the product is far below zero.
                        double realSumOpeningArea = sideLineLength * areaSumMaxHeight - sumOpeningArea;

                        // A non-positive result, including the case with no room-facing faces,
                        // falls back to the wall height, and that net area is used only when no
                        // face area was summed.
                        if (realSumOpeningArea <= 0)
                        {
                            // With wall height 2.8 this gives 5*2.8 - 3 = 11.
                            realSumOpeningArea = sideLineLength * height - sumOpeningArea;
                            AppendElementInfo("", "    " + Strings.strArea + " " + CreateUnitFromValue(sumSurface, UnitType.Area, AddUnit));
                            AppendElementInfo("", "    " + ResourceHelper.GetString("strHeight") + " " + CreateUnitFromValue(height, UnitType.Length, AddUnit));
                            if (sumSurface <= 0)
                            {
                                sumSurface = realSumOpeningArea;
                            }
                        }
                        else
                        {
                            AppendElementInfo("", "    " + Strings.strArea + " " + CreateUnitFromValue(sumSurface, UnitType.Area, AddUnit));
                            AppendElementInfo("", "    " + ResourceHelper.GetString("strHeight") + " " + CreateUnitFromValue(areaSumMaxHeight, UnitType.Length, AddUnit));
                        }
                    }
                    // areaSum adds up both measured sides, so it covers the external and the
                    // internal face.
                    areaSum += sumSurface;
                }
            }
            AppendElementInfo(AreaExpression, CreateUnitFromValue(areaSum, UnitType.Area, AddUnit));

            // No layers give 0, and a single layer gives exactly wall.GetVolume(), which is not
            // greater, so in those cases the inherited volume field is shown instead.
            double computedVolume = CalculateLayeredVolume(wall);
            AppendElementInfo(ResourceHelper.GetString("strVolume"), CreateUnitFromValue(computedVolume > wall.GetVolume() ? computedVolume : volume, UnitType.Volume, AddUnit));

            // Runs last so that LayerInfo is ready for CreateElementInfo.
            AppendLayerDetails(wall);
        }

        /// <summary>
        /// Row order is type name, wall name, type description, length, height, thickness, area,
        /// volume, then eight LayerInfo entries per layer, so a wall with n layers yields 8 + 8n
        /// entries.
        /// </summary>
        public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
        {
            AnyBaseInformation wallBaseInformation = new AnyBaseInformation();

            wallBaseInformation.FeatureList.Add(Type.Name);
            wallBaseInformation.FeatureList.Add(WallName);
            wallBaseInformation.FeatureList.Add(WallTypeDescription);
            wallBaseInformation.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, AddUnit));
            wallBaseInformation.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
            wallBaseInformation.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            wallBaseInformation.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
            wallBaseInformation.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));

            wallBaseInformation.FeatureList.AddRange(LayerInfo.FeatureList);
            detInfList.Add(wallBaseInformation);
        }

        public double GetArea(WallAreaType areaType)
        {
            return 0;
        }

        /// <summary>
        /// Appends the material heading and one text line per layer, and rebuilds LayerInfo with
        /// the same per-layer volumes that CalculateLayeredVolume sums.
        /// </summary>
        internal void AppendLayerDetails(BaseWall wall)
        {
            int numberOfLayers = wall.LayoutProps.Layers.Count;
            // The item description is shown even for a wall with no layers.
            showElementInfoList.Add(wall.ItemDescription);

            if (numberOfLayers <= 0)
            {
                return;
            }

            // Areas are stored as external then internal per layer, so layer i sits at indices 2i
            // and 2i+1; a null face list counts as zero area.
            List<double> wallSidesAreaList = new List<double>();
            // Each call asks for one layer's face polygons on one side, with both flags false.
            for (int i = 0; i < numberOfLayers; i++)
            {
                Poly3ExList externalPolyList = wall.GetWallSideFacePolys(WallFaceLocation.External, i, false, false);
                if (externalPolyList != null)
                {
                    wallSidesAreaList.Add(externalPolyList.Area);
                }
                else
                {
                    wallSidesAreaList.Add(0);
                }

                Poly3ExList internalPolyList = wall.GetWallSideFacePolys(WallFaceLocation.Internal, i, false, false);
                if (internalPolyList != null)
                {
                    wallSidesAreaList.Add(internalPolyList.Area);
                }
                else
                {
                    wallSidesAreaList.Add(0);
                }
            }

            AppendElementInfo(ResourceHelper.GetString("strMaterial"), "");
            // Cleared only after the early return, so LayerInfo is rebuilt from scratch for each
            // wall that has layers.
            LayerInfo.FeatureList.Clear();

            for (int i = 0; i < numberOfLayers; i++)
            {
                AnyBaseInformation layerBaseInformation = new AnyBaseInformation();

                BaseLayer baseLayer = wall.LayoutProps.Layers[i];
                IAECMaterial layerMaterial = wall.LayoutProps.Layers[i].Material;
                double layerWidth = wall.LayoutProps.Layers[i].Width;
                // A single layer takes the whole wall volume; with more layers each layer uses its
                // face areas.
                double layerVolume = wall.GetVolume();

                if (numberOfLayers != 1)
                {
                    int extIndex = 2 * i;
                    int intIndex = extIndex + 1;
                    // Average of the two face areas times the layer thickness: external 10,
                    // internal 9 and width 0.2 give 9.5 * 0.2 = 1.9.
                    layerVolume = (wallSidesAreaList[extIndex] + wallSidesAreaList[intIndex]) * 0.5 * (layerWidth);

                    if (layerVolume == 0)
                    {
                        // A layer whose faces sum to zero falls back to layer 0's two face areas.
                        layerVolume = wallSidesAreaList[0] + wallSidesAreaList[1];
                        layerVolume = layerVolume * 0.5 * (layerWidth);
                    }
                }

                // The line reads "layer / material (thickness = w / volume = v)".
                string wallInfo = baseLayer.Name + " / ";
                wallInfo += layerMaterial.Name;
                wallInfo = wallInfo + " (" + ResourceHelper.GetString("strThickness") + " = " + CreateUnitFromValue(layerWidth, UnitType.Length, AddUnit);
                wallInfo += " / ";
                wallInfo = wallInfo + ResourceHelper.GetString("strVolume") + " = " + CreateUnitFromValue(layerVolume, UnitType.Volume, AddUnit);
                wallInfo += ")";

                AppendElementInfo("", wallInfo);

                // The marker plus seven values make the eight-entry group that GroupWallLayers
                // cuts out; length, height and area are wall values repeated for each layer.
                layerBaseInformation.FeatureList.Add("wallLayer");
                layerBaseInformation.FeatureList.Add(baseLayer.Name);
                layerBaseInformation.FeatureList.Add(layerMaterial.Name);
                layerBaseInformation.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, AddUnit));
                layerBaseInformation.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
                layerBaseInformation.FeatureList.Add(CreateUnitFromValue(layerWidth, UnitType.Length, AddUnit));
                layerBaseInformation.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
                layerBaseInformation.FeatureList.Add(CreateUnitFromValue(layerVolume, UnitType.Volume, AddUnit));

                LayerInfo.FeatureList.AddRange(layerBaseInformation.FeatureList);
            }
        }

        /// <summary>
        /// Total of the per-layer volumes, computed by the same rule as AppendLayerDetails. It
        /// returns 0 with no layers and wall.GetVolume() with one layer. The two methods must stay
        /// in step so the layer lines add up to this total.
        /// </summary>
        internal double CalculateLayeredVolume(BaseWall wall)
        {
            double layerVolume = 0;
            int numberOfLayers = wall.LayoutProps.Layers.Count;
            if (numberOfLayers <= 0)
            {
                return layerVolume;
            }

            List<double> wallSidesAreaList = new List<double>();
            for (int i = 0; i < numberOfLayers; i++)
            {
                Poly3ExList polyExList1 = wall.GetWallSideFacePolys(WallFaceLocation.External, i, false, false);
                if (polyExList1 != null)
                {
                    wallSidesAreaList.Add(polyExList1.Area);
                }
                else
                {
                    wallSidesAreaList.Add(0);
                }

                Poly3ExList polyExList2 = wall.GetWallSideFacePolys(WallFaceLocation.Internal, i, false, false);
                if (polyExList2 != null)
                {
                    wallSidesAreaList.Add(polyExList2.Area);
                }
                else
                {
                    wallSidesAreaList.Add(0);
                }
            }

            for (int i = 0; i < numberOfLayers; i++)
            {
                double layerWidth = wall.LayoutProps.Layers[i].Width;
                double layerSurface = wall.GetVolume();

                if (numberOfLayers != 1)
                {
                    int extIndex = 2 * i;
                    int intIndex = extIndex + 1;
                    // Holds this layer's volume, not an area.
                    layerSurface = (wallSidesAreaList[extIndex] + wallSidesAreaList[intIndex]) * 0.5 * (layerWidth);

                    if (layerSurface == 0)
                    {
                        layerSurface = wallSidesAreaList[0] + wallSidesAreaList[1];
                        layerSurface = layerSurface * 0.5 * (layerWidth);
                    }
                }

                layerVolume += layerSurface;
            }
            return layerVolume;
        }

        /// <summary>
        /// Components are length, thickness and height, taken from realWall.
        /// </summary>
        public Vector3 GetDimensions()
        {
            return new Vector3(realWall.Length, realWall.Thickness, realWall.Height);
        }
    }
}
