using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum RoofEdgeTypeID
	{
		Hip,
		LowerVergePoint,
		FullEdge,
		UnteresSeitenoffset,
		SlopedHip,
		VergePoint,
		ObererDachfirst
	}
}
