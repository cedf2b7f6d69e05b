using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	public class FlatRoofWindZoneProperties : RoofSurfaceProperties
	{
		private readonly List<object> zoneItems = new List<object>();

		/// <summary>The wind-zone area at <paramref name="index"/>.</summary>
		public dynamic this[int index]
		{
			get { return zoneItems[index]; }
		}
		public virtual void AV(int count)
		{
		}

		public virtual bool Automatic { get; set; }

		public virtual double MaxH { get; set; }

		public virtual List<WindZoneItem> Items { get; set; }

		public virtual dynamic CalcMethod { get; set; }

		public virtual double SolarPlantHight { get; set; }

		public virtual double bD(object typeID, int prevIndex)
		{
			return default(double);
		}

		public virtual dynamic Materials { get; set; }

		public virtual void CreateDefaultMaterials()
		{
		}
	}
}
