/*
 * Serializable plate properties that add nothing to RoofSurfaceProperties; the two-argument
 * constructor forwards type and sub-type unchanged.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	[Serializable]
	public class RoofSurfacePlateProperties : RoofSurfaceProperties
	{
		public RoofSurfacePlateProperties()
		{
		}

		public RoofSurfacePlateProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}
	}
}
