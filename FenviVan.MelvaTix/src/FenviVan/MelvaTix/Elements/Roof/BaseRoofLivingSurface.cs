/*
 * A serializable roof surface plate kind with no state of its own; each constructor forwards its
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
	public class BaseRoofLivingSurface : BaseRoofSurfacePlate
	{
		public BaseRoofLivingSurface(Document doc, RoofSurfacePlateProperties props, CyRoofSurface surPoly)
			: base(doc, props, surPoly)
		{
		}

		public BaseRoofLivingSurface(BaseRoofSurfacePlate src)
			: base(src)
		{
		}

		/// <summary>
		/// Protected deserialization constructor that hands info and context to the base.
		/// </summary>
		protected BaseRoofLivingSurface(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// For an argument typed RoofLivingSurfaceProperties, overload resolution picks this
		/// constructor over the first one, being the more specific.
		/// </summary>
		public BaseRoofLivingSurface(Document document, RoofLivingSurfaceProperties roofLivingSurfaceProperties, CyRoofSurface surface)
			: base(document, roofLivingSurfaceProperties, surface)
		{
		}
	}
}
