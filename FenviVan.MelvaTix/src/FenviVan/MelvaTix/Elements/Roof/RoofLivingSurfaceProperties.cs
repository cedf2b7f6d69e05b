/*
 * Serializable living-surface properties with no state of their own; both constructors only reach
 * the base.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofLivingSurfaceProperties : RoofSurfacePlateProperties
	{
		public RoofLivingSurfaceProperties()
		{
		}

		public RoofLivingSurfaceProperties(Type type, int int32)
			: base(type, int32)
		{
		}
	}
}
