using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class RoofWindZoneProperties : RoofSurfaceProperties
	{
		/// <summary>Whether the zone's widths follow its roof surface (as a zone does until it is edited by hand).</summary>
		public virtual bool Automatic { get; set; } = true;

		public virtual Poly2 LocalCoordSys { get; set; }

		public virtual double Width_0 { get; set; }

		public virtual double Width_90 { get; set; }

		public virtual double EffectWidth_0 { get; set; }

		public virtual double MaxH { get; set; }

		public virtual double EffectWidth_90 { get; set; }

		public RoofWindZoneProperties()
		{
		}

		public RoofWindZoneProperties(Type type, int int32)
			: base(type, int32)
		{
		}

		public virtual double GetHoneyCombCorrect(object typeID)
		{
			return default(double);
		}

		public new PropertiesMaterials Materials { get; } = new PropertiesMaterials();

		public virtual void CreateDefaultMaterials()
		{
		}
	}
}
