using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class BaseRoofDragg
	{
		public virtual dynamic DraggProps { get; set; }

		public static Poly2 GetContourPoly(object draggProps, BaseRoofCrease candidate, bool boolean)
		{
			return default(Poly2);
		}
	}
}
