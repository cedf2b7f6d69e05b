/*
 * Gathers the children of a roof crease or roof surface by type and drops every BaseNcBeam flagged
 * as geometrically manual, so hand-placed beams stay out of the result.
 */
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
		/// onlyParent is handed to FindChildren unchanged, and the same filter runs on the result.
		/// </summary>
		public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(BaseRoofCrease roofCrease, Type type, bool onlyParent)
		{
			return WithoutGeometricManuel(roofCrease.FindChildren(type, onlyParent));
		}

		public static BaseObjectCollList FindChildrenOnlyNotGeometricManuel(BaseRoofSurface roofSurface, Type type, bool onlyParent)
		{
			return WithoutGeometricManuel(roofSurface.FindChildren(type, onlyParent));
		}

		/// <summary>The elements less the beams whose geometry was set by hand.</summary>
		private static BaseObjectCollList WithoutGeometricManuel(BaseObjectCollList children)
		{
			BaseObjectCollList list = new BaseObjectCollList();
			foreach (IBaseObject child in children)
			{
				BaseNcBeam beam = child as BaseNcBeam;
				// Children that are not beams always pass, while a beam passes only when its
				// geometrical flag is off; empty input gives a new empty list.
				if (beam == null || !beam.IsManuel(ComponentManuelFlags.geometrical))
					list.Add(child);
			}
			return list;
		}
	}
}
