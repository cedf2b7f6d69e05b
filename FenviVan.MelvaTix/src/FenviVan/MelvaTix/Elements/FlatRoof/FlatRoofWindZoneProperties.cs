using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	[Serializable]
	public class FlatRoofWindZoneProperties : RoofSurfaceProperties
	{
		/// <summary>The wind-zone widths of the edge at <paramref name="index"/>; null past the last edge.</summary>
		public WindZoneItem this[int index]
		{
			get { return Items != null && index >= 0 && index < Items.Count ? Items[index] : null; }
		}

		/// <summary>Sizes the list to one wind-zone item per edge of the surface.</summary>
		public virtual void SetEdgeCount(int count)
		{
			if (Items == null)
				Items = new List<WindZoneItem>();
			while (Items.Count < count)
				Items.Add(new WindZoneItem());
			if (Items.Count > count)
				Items.RemoveRange(count, Items.Count - count);
		}

		public virtual bool Automatic { get; set; }

		public virtual double MaxH { get; set; }

		public virtual List<WindZoneItem> Items { get; set; }

		public virtual eWindZoneCalcMethod CalcMethod { get; set; }

		public virtual double SolarPlantHight { get; set; }

		/// <summary>Takes the wind-zone values of <paramref name="source"/>: its items (the same ones), height, method and plant height.</summary>
		public virtual void CopyValuesFrom(FlatRoofWindZoneProperties source)
		{
			Automatic = source.Automatic;
			MaxH = source.MaxH;
			Items = source.Items == null ? null : new List<WindZoneItem>(source.Items);
			CalcMethod = source.CalcMethod;
			SolarPlantHight = source.SolarPlantHight;
		}

		/// <summary>
		/// The width of the edge zone along the edge at <paramref name="index"/> (the offset a corner is cut at), as
		/// the zones are laid: by DIN 1055 a tenth of the edge's effect width across (eaves) or along it (verges, creases),
		/// for a solar plant by Ruscheweyh 1.5 times the plant's height (eaves, verges, creases); other edges have none.
		/// </summary>
		public virtual double GetEdgeZoneWidth(int typeID, int index)
		{
			WindZoneItem item = this[index];
			if (item == null)
				return 0.0;
			bool eave = typeID == Brivelin.CyRoof.RoofEdgeInfoType.rfeEave;
			bool gable = typeID == Brivelin.CyRoof.RoofEdgeInfoType.rfeGable || typeID == Brivelin.CyRoof.RoofEdgeInfoType.rfeCrease;
			if (!eave && !gable)
				return 0.0;
			if (CalcMethod == eWindZoneCalcMethod.eRuscheweyhSolar)
				return SolarPlantHight * 1.5;
			if (CalcMethod == eWindZoneCalcMethod.eDIN1055)
				return (eave ? item.EffectWidth_90 : item.EffectWidth_0) / 10;
			return 0.0;
		}

		// Rendering: the wind zones' draw materials are the renderer's; the stand-in makes none.
		public virtual void CreateDefaultMaterials()
		{
		}
	}
}
