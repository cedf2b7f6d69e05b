/*
 * A serializable roof surface plate kind with no state of its own; every constructor forwards its
 * arguments unchanged to BaseRoofSurfacePlate.
 */
using System.Runtime.Serialization;
using Brivelin.CyRoof;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class BaseRoofOuterSurface : BaseRoofSurfacePlate
	{
		/// <summary>
		/// Overload resolution picks this constructor over the next one whenever the properties
		/// argument is typed RoofOuterSurfaceProperties.
		/// </summary>
		public BaseRoofOuterSurface(Document document, RoofOuterSurfaceProperties roofOuterSurfaceProperties, CyRoofSurface surface)
			: base(document, roofOuterSurfaceProperties, surface)
		{
		}

		public BaseRoofOuterSurface(Document doc, RoofSurfacePlateProperties props, CyRoofSurface surPoly)
			: base(doc, props, surPoly)
		{
		}

		public BaseRoofOuterSurface(BaseRoofSurfacePlate src)
			: base(src)
		{
		}

		/// <summary>
		/// Protected deserialization constructor that passes info and context straight to the base.
		/// </summary>
		protected BaseRoofOuterSurface(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
