using System.Runtime.Serialization;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class RoofSurfaceProperties : AECProperties
	{
		public RoofSurfaceProperties()
		{
		}

		public RoofSurfaceProperties(Type baseObjectType, int subType)
		{
		}

		public RoofSurfaceProperties(SheetCladdingAreaProperties source)
		{
		}

		public RoofSurfaceProperties(SerializationInfo info, StreamingContext context)
		{
		}
	}
}
