using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	public class WindZoneItem
	{
		public virtual dynamic Width_0 { get; set; }

		public virtual dynamic Width_90 { get; set; }
	}
}
