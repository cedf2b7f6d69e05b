using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	[Serializable]
	public class WindZoneItem
	{
		public virtual double Width_0 { get; set; }

		public virtual double Width_90 { get; set; }

		public virtual double EffectWidth_0 { get; set; }

		public virtual double EffectWidth_90 { get; set; }

		/// <summary>The edge's local system: its origin, the end of its x axis and the far corner of the floor's box.</summary>
		public virtual Poly2 LocalCoordSys { get; set; } = new Poly2();
	}
}
