using System.Runtime.Serialization;
using Brivelin.CyRoof;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	public class FlatRoofElement : BaseRoofSurface
	{
		public FlatRoofElement(Document doc, RoofSurfaceProperties props, CyRoofSurface surPoly)
			: base(doc, props, surPoly)
		{
		}

		public FlatRoofElement(BaseRoofSurface src)
			: base(src)
		{
		}

		public FlatRoofElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public virtual dynamic WindZoneProps { get; set; }
	}
}
