using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	public class FlatRoofWindZoneProperties : RoofSurfaceProperties
	{
		/// <summary>The wind-zone widths of the edge at <paramref name="index"/>; null past the last edge.</summary>
		public WindZoneItem this[int index]
		{
			get { return Items != null && index >= 0 && index < Items.Count ? Items[index] : null; }
		}

		/// <summary>Sizes the list to one wind-zone item per edge of the surface.</summary>
		public virtual void AV(int count)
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

		public virtual double bD(object typeID, int prevIndex)
		{
			return default(double);
		}

		/// <summary>The materials the wind zones are drawn with.</summary>
		public new PropertiesMaterials Materials { get; } = new PropertiesMaterials();

		public virtual void CreateDefaultMaterials()
		{
		}
	}
}
