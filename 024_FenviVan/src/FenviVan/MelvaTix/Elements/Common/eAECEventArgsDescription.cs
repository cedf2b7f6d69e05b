using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Common
{
	public enum eAECEventArgsDescription
	{
		eInsertedRep2D,
		eRoofStyleCncJointsAutomatic,
		eRoofExCreateRoofStructureTimbers,
		eBeforeConstructGeometrie,
		Insert
	}
}
