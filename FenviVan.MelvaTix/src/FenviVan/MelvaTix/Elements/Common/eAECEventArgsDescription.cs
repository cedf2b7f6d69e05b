using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix
{
	/// <summary>
	/// What an AEC event tells. A message named by a string (such as "CreateAndInsertRoof.CheckRoofConsExPlugin")
	/// is one kind: its senders spell it AECRequestOverrideObject (002's circular roof) and
	/// eRoofExCreateRoofStructureTimbers (the extended roof), its listener (002's RoofConsEx) reads it as
	/// OBJ_REMOVED_FROM_DOCUMENT; the three names carry one value.
	/// </summary>
	public enum eAECEventArgsDescription
	{
		eInsertedRep2D,
		eRoofStyleCncJointsAutomatic,
		eRoofExCreateRoofStructureTimbers = OBJ_REMOVED_FROM_DOCUMENT,
		eBeforeConstructGeometrie = 3,
		Insert,
		OBJ_REMOVED_FROM_DOCUMENT,
		AECRequestOverrideObject = OBJ_REMOVED_FROM_DOCUMENT,
		eAECEventView2DGetLineType = 7,
		ePLACE_ROOF
	}
}
