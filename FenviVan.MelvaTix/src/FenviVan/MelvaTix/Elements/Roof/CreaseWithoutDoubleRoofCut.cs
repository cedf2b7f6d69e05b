using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>A kind of crease element whose rafters CutRafters never gives the double-roof cut.</summary>
	public class CreaseWithoutDoubleRoofCut
	{
	}
}
