/*
 * Computes foundation quantities for one BaseFoundation: net area, thickness and volume, plus the
 * thickness and volume of each layer. GetQuantities must run before CreateElementInfo. It sets the
 * name, area, height and volume that CreateElementInfo reads, and it rebuilds the Details list
 * that CreateElementInfo appends. Along the way it writes labelled lines through AppendElementInfo
 * and stores a volume formula string on QuantityNode.
 */
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using System;
using System.Collections.Generic;
using System.Text;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Model.Solids;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Column;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Opening;
using Brivelin.CyAEC.Elements.Sill;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore.Schedules;
using Brivelin.CyCore.Tags;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Enums;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Tags;
using Brivelin.CyPlugIn;
using Brivelin.CyPlugIn.Default.Tags;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace Foundation
{
	internal class FoundationQuantity : QuantityElement, IQuantityNode
	{
		/// <summary>
		/// Scratch values for the layer being processed in GetQuantities; after a call they hold
		/// the last layer's data.
		/// </summary>
		private IAECMaterial LayerMaterial;

		private string LayerName;

		private string info;

		private double LayerWidth;

		private double LayerVolume;

		/// <summary>
		/// Flat list of layer entries, five for each layer. It is cleared whenever GetQuantities
		/// handles a foundation, so entries from an earlier element are not carried over.
		/// </summary>
		internal AnyBaseInformation Details = new AnyBaseInformation();

		public FoundationQuantity()
			: base(typeof(BaseFoundation), typeof(BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strFoundationSingular");
		}

		public override void GetQuantities(IBaseObject element)
		{
			BaseFoundation foundation = element as BaseFoundation;
			// An element that is not a BaseFoundation is ignored, and earlier values stay in
			// place.
			if (foundation == null)
			{
				return;
			}
			name = GetName(element);
			base.GetQuantities(element);
			height = foundation.FoundationProps.Thickness;
			area = foundation.Contour.Area;
			// The net area subtracts each opening's wall hole area from the contour area. For a 20
			// m² contour with one 2 m² opening the area is 18, and a thickness of 0.3 gives a
			// volume of 5.4.
			foreach (BaseOpening opening in foundation.Openings)
			{
				area -= opening.GetArea(BaseOpening.OpeningContourType.WallHoleContour);
			}
			volume = area * foundation.FoundationProps.Thickness;

			Details.FeatureList.Clear();

			int layerCount = foundation.Layout.Layers.Count;
			// With no layers, no info lines are written and the volume formula on QuantityNode is
			// left unchanged.
			if (layerCount > 0)
			{
				string volumeFormula = layerCount > 1 ? "(" : "";

				AppendElementInfo(ResourceHelper.GetString("strIdentifier"), foundation.ItemDescription);
				AppendElementInfo(ResourceHelper.GetString("strArea"), CreateUnitFromValue(area, UnitType.Area, AddUnit));
				AppendElementInfo(ResourceHelper.GetString("strThickness"), CreateUnitFromValue(height, UnitType.Length, AddUnit));
				AppendElementInfo(ResourceHelper.GetString("strVolume"), CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
				AppendElementInfo(ResourceHelper.GetString("strMaterial"), "");

				for (int i = 0; i < layerCount; i++)
				{
					LayerName = foundation.Layout.Layers[i].Name;
					LayerMaterial = foundation.Layout.Layers[i].Material;
					LayerWidth = foundation.Layout.Layers[i].Width;
					// Each layer's volume is the net area times the layer width, not the overall
					// thickness.
					LayerVolume = area * LayerWidth;

					info = LayerName + " / " + LayerMaterial.Name + " (";
					info += ResourceHelper.GetString("strThickness") + " = ";
					info += CreateUnitFromValue(LayerWidth, UnitType.Length, AddUnit) + " / ";
					info += ResourceHelper.GetString("strVolume") + " = ";
					info += CreateUnitFromValue(LayerVolume, UnitType.Volume, AddUnit) + ")";

					AppendElementInfo("", info);

					volumeFormula += CreateUnitFromValue(LayerWidth, UnitType.Length, AddUnit);
					// Builds the width part of the formula. One layer gives "w1 x ", while two
					// layers give "(w1 + w2) x ", with the opening bracket coming from the
					// starting value.
					volumeFormula += (layerCount == 1 ? " x " : (i < layerCount - 1 ? " + " : ") x "));

					AnyBaseInformation information = new AnyBaseInformation();
					information.FeatureList.Add("foundationLayer");
					information.FeatureList.Add(LayerName);
					information.FeatureList.Add(LayerMaterial.Name);
					information.FeatureList.Add(CreateUnitFromValue(LayerWidth, UnitType.Length, AddUnit));
					information.FeatureList.Add(CreateUnitFromValue(LayerVolume, UnitType.Volume, AddUnit));

					Details.FeatureList.AddRange(information.FeatureList);
				}

				// The area formula is appended in brackets, so two layers give "(w1 + w2) x
				// (areaFormula)".
				QuantityNode.volumeFormula = volumeFormula + "(" + areaFormula + ")";
			}
		}

		/// <summary>
		/// Adds one entry holding the type name, name, area, height and volume, followed by the
		/// layer entries that the last GetQuantities call gathered in Details.
		/// </summary>
		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
			AnyBaseInformation information = new AnyBaseInformation();
			information.FeatureList.Add(Type.Name);
			information.FeatureList.Add(name);
			information.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
			information.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
			information.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));
			information.FeatureList.AddRange(Details.FeatureList);
			detInfList.Add(information);
		}

		/// <summary>
		/// A foundation is named by the type name from its FoundationProps; any other element falls
		/// back to the base naming.
		/// </summary>
		public override string GetName(IBaseObject element)
		{
			BaseFoundation aECFoundationElement = element as BaseFoundation;
			if (aECFoundationElement != null)
			{
				return aECFoundationElement.FoundationProps.GetTypeName();
			}
			return base.GetName(element);
		}
	}
}
