using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix
{
	public enum eAECEventArgsDescription
	{
		eInsertedRep2D,
		eRoofStyleCncJointsAutomatic,
		eRoofExCreateRoofStructureTimbers,
		eBeforeConstructGeometrie,
		Insert,
		OBJ_REMOVED_FROM_DOCUMENT,
		AECRequestOverrideObject,
		eAECEventView2DGetLineType,
		ePLACE_ROOF
	}
}
