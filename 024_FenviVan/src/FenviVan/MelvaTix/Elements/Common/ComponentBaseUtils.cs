using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Common
{
	public static class ComponentBaseUtils
	{
		/// <summary>
		/// The crease's children of <paramref name="type"/> (with <paramref name="onlyParent"/> its own
		/// children only, else also theirs) that were not edited geometrically by hand.
		/// </summary>
		public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(BaseRoofCrease roofCrease, Type type, bool onlyParent)
		{
			return NotGeometricManuel(roofCrease.FindChildren(type, !onlyParent));
		}

		/// <summary>As for a crease, the roof surface's children of <paramref name="type"/>.</summary>
		public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(BaseRoofSurface roofSurface, Type type, bool onlyParent)
		{
			return NotGeometricManuel(roofSurface.FindChildren(type, !onlyParent));
		}

		private static BaseObjectCollList NotGeometricManuel(BaseObjectCollList children)
		{
			BaseObjectCollList list = new BaseObjectCollList();
			foreach (IBaseObject child in children)
			{
				AECNcNodeElement node = child as AECNcNodeElement;
				if (node == null || !node.IsManuel(ComponentManuelFlags.geometrical))
				{
					list.Add(child);
				}
			}
			return list;
		}
	}
}
