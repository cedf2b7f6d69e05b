using System.Runtime.Serialization;
using Brivelin.CyRoof;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	[Serializable]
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

		/// <summary>The wind-zone values of the roof (its wind-zone element hands them over when its dialog closes).</summary>
		public virtual FlatRoofWindZoneProperties WindZoneProps { get; set; } = new FlatRoofWindZoneProperties();
	}
}
