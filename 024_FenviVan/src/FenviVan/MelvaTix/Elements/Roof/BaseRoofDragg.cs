using Brivelin.CyMath.Geo2D;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class BaseRoofDragg
	{
		public virtual RoofDraggMainProperties DraggProps { get; set; }

		/// <summary>
		/// Creates the verge overhang from the reference edge (p1, p2) out to p3 on the surface and
		/// inserts it into the roof; building its geometry is the roof engine's work, so the
		/// stand-in inserts nothing and answers false.
		/// </summary>
		public static bool CreateAndInsert(Brivelin.CyMath.Vector3 p1, Brivelin.CyMath.Vector3 p2, Brivelin.CyMath.Vector3 p3,
			Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, BaseRoofSurface surface, RoofDraggMainProperties props)
		{
			return false;
		}

		public static Poly2 GetContourPoly(RoofDraggMainProperties draggProps, BaseRoofCrease candidate, bool boolean)
		{
			return default(Poly2);
		}
	}
}
