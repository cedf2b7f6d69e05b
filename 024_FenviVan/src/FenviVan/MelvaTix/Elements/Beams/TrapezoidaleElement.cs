using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class TrapezoidaleElement : SheetBaseElement
	{
		public TrapezoidaleElement(Document doc, Matrix34 matrix, double length, TrapezoidaleProperties trapezoidaleProperties, Poly2 crossSectionPoly)
			: base(doc, matrix, length, trapezoidaleProperties, crossSectionPoly)
		{
		}
	}
}
