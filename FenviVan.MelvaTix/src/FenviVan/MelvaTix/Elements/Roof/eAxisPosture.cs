/*
 * Declares five axis postures, numbered 0 to 4 in declaration order.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eAxisPosture
	{
		DRAUFGEST,
		LowerLeftEdge,
		hor,
		Above,
		TopFace
	}
}
