using System;
using System.Collections.Generic;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>Roof edge kinds as CyRoofEdge.IsTyp takes them: the RoofEdgeInfoType ids the roof writes; the roof makes no edges of the kinds from 9 on.</summary>
	public enum RoofEdgeTypeID
	{
		Hip = RoofEdgeInfoType.Hip,
		LowerVergePoint = 9,
		FullEdge,
		UnteresSeitenoffset,
		SlopedHip,
		VergePoint = RoofEdgeInfoType.Verge,
		ObererDachfirst = RoofEdgeInfoType.Ridge
	}
}
