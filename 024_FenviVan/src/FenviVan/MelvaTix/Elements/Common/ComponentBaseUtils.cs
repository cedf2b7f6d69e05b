using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore.Collections;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Common
{
	public static class ComponentBaseUtils
	{
		public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(BaseRoofCrease roofCrease, Type type, bool onlyParent)
		{
			return new BaseObjectCollList();
		}

		public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(BaseRoofSurface roofSurface, Type type, bool onlyParent)
		{
			return new BaseObjectCollList();
		}
	}
}
