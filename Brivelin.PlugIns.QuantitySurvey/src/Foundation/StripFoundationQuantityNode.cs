/*
 * Works out and formats survey quantities for one strip-foundation element: its axis length,
 * height and thickness, the face area of each inside and outside side, the volume and the material
 * layers. GetQuantities fills the inherited measure fields and appends the display lines. On the
 * way it calls CalculateLayerVolume for the volume check and AppendLayerInfo for the per-layer
 * lines. AppendLayerInfo also fills FeatureLayers, which CreateElementInfo later copies into the
 * export row, so GetQuantities has to run before CreateElementInfo. Both layer methods split
 * volume the same way: from paired inside and outside face areas per layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using QuantitySurvey = Brivelin.PlugIns.QuantitySurvey;

namespace Foundation
{
	internal class StripFoundationQuantityNode : QuantityElement, IQuantityNode
	{
		#region members
		
		/// <summary>
		/// Only the constructor that takes an element assigns this.
		/// </summary>
		internal readonly BaseStripFoundation Foundation;
		/// <summary>
		/// The element that GetDimensions reads its length, thickness and height from.
		/// </summary>
		private readonly BaseStripFoundation measuredFoundation;
		/// <summary>
		/// Filled by AppendLayerInfo with eight flat entries per layer, then appended after the
		/// element's own entries in CreateElementInfo.
		/// </summary>
		internal AnyBaseInformation FeatureLayers = new AnyBaseInformation();
		internal string Remarks = string.Empty;
		internal string FoundationLabel = string.Empty;
		internal string ElementTitle = string.Empty;

		#endregion
		#region constructors

		public StripFoundationQuantityNode() : base(typeof(BaseStripFoundation), typeof(BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strFoundationSingular");
			measuredFoundation = Foundation;
		}

		public StripFoundationQuantityNode(BaseStripFoundation stripFoundation) : base(typeof(BaseStripFoundation), typeof(BStory))
		{
			Foundation = stripFoundation;
			name = Brivelin.CyAEC.ResourceHelper.GetString("strFoundationSingular");
			measuredFoundation = stripFoundation;
		}

		#endregion
		#region overrides

		/// <summary>
		/// These three overrides give the localized labels for the node's area, length and depth
		/// measures: side area, axis length and thickness.
		/// </summary>
		public override string AreaExpression
		{
			get { return QuantitySurvey.ResourceHelper.GetString("strSideArea"); }
		}

		public override string LengthExpression
		{
			get { return QuantitySurvey.ResourceHelper.GetString("strAxisLength"); }
		}

		public override string DepthExpression
		{
			get { return QuantitySurvey.ResourceHelper.GetString("strThickness"); }
		}

		/// <summary>
		/// Any element that is not a strip foundation returns before the base call, so nothing at
		/// all is recorded for it.
		/// </summary>
		public override void GetQuantities(IBaseObject element)
		{
			#region members

			var stripFoundation = element as BaseStripFoundation;
			if (null == stripFoundation) return;

			base.GetQuantities(element);

			length = stripFoundation.Length;
			height = stripFoundation.Height;
			depth = stripFoundation.Thickness;

			FoundationLabel = Brivelin.CyAEC.ResourceHelper.GetString("strFoundationSingular");

			// The title number is the element's position in the shared guid list plus one, so the
			// first listed guid is titled with 1.
			ElementTitle = name + " " + (1 + QuantitySurvey.QuantitySurvey.WallGuidList.IndexOf(stripFoundation.ObjectGuid));

			AppendElementInfo("", QuantitySurvey.ResourceHelper.GetString("strAxisLength") + " " + CreateUnitFromValue(stripFoundation.Length, UnitType.Length, AddUnit));
			double area = 0;
			// Only the Inside and Outside faces count toward the side area; faces at any other
			// location are skipped.
			foreach (Brivelin.CyAEC.Elements.Wall.WallSide ws in stripFoundation.WallSides)
			{
				if (ws.Location == Brivelin.CyAEC.Elements.WallFaceLocation.Inside ||
					ws.Location == Brivelin.CyAEC.Elements.WallFaceLocation.Outside)
				{
					if (0 < ws.Segments.Count)
					{
						// The side's width runs straight from the first segment's start to the
						// last segment's end, ignoring any bends in between.
						Line2 sideLine = new Line2();
						if (null != ws.FirstSegment)
						{
							sideLine.p1 = ws.FirstSegment.p1;
							sideLine.p2 = ws.FirstSegment.p2;
						}
						if (null != ws.LastSegment)
						{
							sideLine.p2 = ws.LastSegment.p2;
						}

						double sideWidth = sideLine.Length;

						double sideMaxHeight = double.MinValue;
						double sideArea = 0;
						// IsOutside is checked apart from Location, so an Inside face can still
						// take the plain outside branch.
						bool isOutside = ws.IsOutside();
						if (!isOutside)
						{
							foreach (var segment in ws.Segments)
							{
								// Room-facing segments get their face polygon with the flag set to
								// true, and they alone set the side's height: the z range of the
								// polygon's first ring.
								if (segment.Reference is BRoom)
								{
									var facePoly = stripFoundation.GetWallSegmentFacePoly(segment, true);
									if (null != facePoly)
									{
										sideArea += facePoly.Area;
										// The appended MaxValue and MinValue keep Min and Max from
										// failing on an empty point list. An empty list then gives
										// a negative height, which never raises sideMaxHeight.
										double minZ = Enumerable.Min(Enumerable.Cast<Vector3>(facePoly[0].Points).Select(c => c.z).Concat(new[] { double.MaxValue }));
										double segmentHeight = Enumerable.Max(Enumerable.Cast<Vector3>(facePoly[0].Points).Select(c => c.z).Concat(new[] { double.MinValue })) - minZ;
										if (sideMaxHeight < segmentHeight)
										{
											sideMaxHeight = segmentHeight;
										}
									}
								}
								else
								{
									var facePoly = stripFoundation.GetWallSegmentFacePoly(segment, false);
									if (null != facePoly)
									{
										sideArea += facePoly.Area;
									}
								}
							}
						}
						else
						{
							foreach (var segment in ws.Segments)
							{
								var facePoly = stripFoundation.GetWallSegmentFacePoly(segment, false);
								if (null != facePoly)
								{
									sideArea += facePoly.Area;
								}
							}
						}

						// An Inside face is labelled as the right side and an Outside face as the
						// left side.
						string sideName = (ws.Location == Brivelin.CyAEC.Elements.WallFaceLocation.Inside ?
							QuantitySurvey.ResourceHelper.GetString("strSideRight")
							: QuantitySurvey.ResourceHelper.GetString("strSideLeft"));
						AppendElementInfo("", sideName + " "
							+ CreateUnitFromValue(sideWidth, UnitType.Length, AddUnit));


						// Sums height times width over every window and window-construction child
						// of the whole element, so each side subtracts the same opening total.
						double sideOpeningArea = stripFoundation.Children.OfType<BaseWindow>().Sum(c => c.Height * c.Width) + stripFoundation.Children.OfType<BaseWindowConstruction>().Sum(c => c.Height * c.Width);
						if (isOutside)
						{
							AppendElementInfo("", "    " + QuantitySurvey.Resources.Strings.strArea + " " + CreateUnitFromValue(sideArea, UnitType.Area, AddUnit));
							AppendElementInfo("", "    " + QuantitySurvey.ResourceHelper.GetString("strHeight") + " " + CreateUnitFromValue(height, UnitType.Length, AddUnit));
						}
						else
						{
							// Example: width 5, room height 1.2 and openings 0.8 give 5*1.2-0.8 =
							// 5.2. If no room segment set a height, sideMaxHeight is still
							// MinValue, the result is negative, and the fallback below is used.
							double sideOnlyArea = sideWidth * sideMaxHeight - sideOpeningArea;
							if (0 >= sideOnlyArea)
							{
								sideOnlyArea = sideWidth * height - sideOpeningArea;
								AppendElementInfo("", "    " + QuantitySurvey.Resources.Strings.strArea + " " + CreateUnitFromValue(sideArea, UnitType.Area, AddUnit));
								AppendElementInfo("", "    " + QuantitySurvey.ResourceHelper.GetString("strHeight") + " " + CreateUnitFromValue(height, UnitType.Length, AddUnit));
								// Only in this fallback does the computed face area replace
								// sideArea, so that side counts width*height minus openings.
								sideArea = sideOnlyArea;
							}
							else
							{
								// Here the side keeps its summed face area, and sideOnlyArea
								// served only as the test.
								AppendElementInfo("", "    " + QuantitySurvey.Resources.Strings.strArea + " " + CreateUnitFromValue(sideArea, UnitType.Area, AddUnit));
								AppendElementInfo("", "    " + QuantitySurvey.ResourceHelper.GetString("strHeight") + " " + CreateUnitFromValue(sideMaxHeight, UnitType.Length, AddUnit));
							}
						}

						area += sideArea;
					}
				}
			}
			AppendElementInfo(AreaExpression, CreateUnitFromValue(area, UnitType.Area, AddUnit));

			double allLayerVolume = CalculateLayerVolume(stripFoundation);

			// Shows the summed layer volume when it is larger than the element's own GetVolume;
			// otherwise it shows the inherited volume field.
			AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strVolume"),
				CreateUnitFromValue(allLayerVolume > stripFoundation.GetVolume() ? allLayerVolume : volume, UnitType.Volume, AddUnit));

			#endregion
			#region process

			// Runs last, so the layer lines come after the volume line.
			AppendLayerInfo(stripFoundation);
			#endregion
		}

		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
			var freeProp = new AnyBaseInformation();
			// The row always opens with the same eight entries in a fixed order, and the per-layer
			// entries follow them.
			freeProp.FeatureList.Add(Type.Name);
			freeProp.FeatureList.Add(ElementTitle);
			freeProp.FeatureList.Add(FoundationLabel);
			freeProp.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, AddUnit));
			freeProp.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
			freeProp.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, AddUnit));
			freeProp.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
			freeProp.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));

			freeProp.FeatureList.AddRange(FeatureLayers.FeatureList);
			detInfList.Add(freeProp);
		}

		public double GetArea(WallAreaType areaType)
		{
			return 0;
		}

		internal void AppendLayerInfo(BaseWall wall)
		{
			int numLayers = wall.LayoutProps.Layers.Count;
			// The description line is added even when the element has no layers.
			showElementInfoList.Add(wall.ItemDescription);

			if (0 >= numLayers) return;

			List<double> vols = new List<double>();
			// vols is filled as inside/outside pairs per layer, so layer i sits at 2*i and 2*i+1;
			// a null face counts as 0 so the pairing holds.
			for (int i = 0; i < numLayers; ++i)
			{
				// inner wall
				Poly3ExList sidePolys = wall.GetWallSideFacePolys(WallFaceLocation.Inside, i, false, false);
				vols.Add(null != sidePolys ? sidePolys.Area : 0);
				// outer wall
				sidePolys = wall.GetWallSideFacePolys(WallFaceLocation.Outside, i, false, false);
				vols.Add(null != sidePolys ? sidePolys.Area : 0);
			}

			AppendElementInfo(QuantitySurvey.ResourceHelper.GetString("strMaterial"), "");
			// Clearing this first keeps a repeat call from adding a second copy of the layer
			// entries.
			FeatureLayers.FeatureList.Clear();

			for (int i = 0; i < numLayers; ++i)
			{
				var ai = new AnyBaseInformation();

				var layer = wall.LayoutProps.Layers[i];
				IAECMaterial mat = wall.LayoutProps.Layers[i].Material;
				var width = wall.LayoutProps.Layers[i].Width;
				// Each layer starts from the whole element volume. That value stands only when
				// there is exactly one layer.
				double volume = wall.GetVolume();

				// A single layer takes the whole element volume; with more layers each layer uses
				// its own face areas.
				if (1 != numLayers)
				{
					int i0 = 2 * i;
					int i1 = i0 + 1;
					// Example: inside face 2.0, outside face 2.4 and width 0.3 give
					// (2.0+2.4)*0.5*0.3 = 0.66.
					volume = (vols[i0] + vols[i1]) * 0.5 * width;
					if (0 == volume)
					{
						// 투영으로는 대칭비율을 알수 없으므로, polygon의 크기로 곱함.
						volume = vols[0] + vols[1];
						volume = volume * 0.5 * width;
					}
				}

				string matInfo = layer.Name + " / ";
				matInfo += mat.Name;
				matInfo = matInfo + " (" + QuantitySurvey.ResourceHelper.GetString("strThickness") + " = " + CreateUnitFromValue(width, UnitType.Length, AddUnit);
				matInfo += " / ";
				matInfo = matInfo + QuantitySurvey.ResourceHelper.GetString("strVolume") + " = " + CreateUnitFromValue(volume, UnitType.Volume, AddUnit);
				matInfo += ")";
				AppendElementInfo("", matInfo);

				// The tag plus seven values make eight entries per layer, so layer k begins at
				// offset 8*k in FeatureLayers.
				ai.FeatureList.Add("stripFoundationLayer");
				ai.FeatureList.Add(layer.Name);
				ai.FeatureList.Add(mat.Name);
				// Length, height and area are the element's values and are the same for every
				// layer; only width and volume change from layer to layer.
				ai.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, AddUnit));
				ai.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
				ai.FeatureList.Add(CreateUnitFromValue(width, UnitType.Length, AddUnit));
				ai.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
				ai.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
				FeatureLayers.FeatureList.AddRange(ai.FeatureList);
			}
		}

		/// <summary>
		/// Uses the same rule as AppendLayerInfo to find each layer's volume and returns their sum.
		/// With one layer it returns the element's GetVolume, and with no layers it returns 0.
		/// </summary>
		internal double CalculateLayerVolume(BaseWall wall)
		{
			double result = 0.0;

			int numLayers = wall.LayoutProps.Layers.Count;

			if (0 >= numLayers) return result;

			List<double> vols = new List<double>();
			for (int i = 0; i < numLayers; ++i)
			{
				// inner wall
				Poly3ExList sidePolys = wall.GetWallSideFacePolys(WallFaceLocation.Inside, i, false, false);
				vols.Add(null != sidePolys ? sidePolys.Area : 0);
				// outer wall
				sidePolys = wall.GetWallSideFacePolys(WallFaceLocation.Outside, i, false, false);
				vols.Add(null != sidePolys ? sidePolys.Area : 0);
			}
			for (int i = 0; i < numLayers; ++i)
			{
				var width = wall.LayoutProps.Layers[i].Width;
				double volume = wall.GetVolume();

				if (1 != numLayers)
				{
					int i0 = 2 * i;
					int i1 = i0 + 1;
					volume = (vols[i0] + vols[i1]) * 0.5 * width;
					if (0 == volume)
					{
						// 투영으로는 대칭비율을 알수 없으므로, polygon의 크기로 곱함.
						volume = vols[0] + vols[1];
						volume = volume * 0.5 * width;
					}
				}
				result += volume;
			}

			return result;
		}

		public Vector3 GetDimensions()
		{
			// The vector's x, y and z hold length, thickness and height, in that order.
			return new Vector3(measuredFoundation.Length, measuredFoundation.Thickness, measuredFoundation.Height);
		}
		#endregion
	}
}
