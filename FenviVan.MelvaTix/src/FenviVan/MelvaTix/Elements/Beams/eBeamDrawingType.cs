/*
 * Lists the beam drawing kinds, from trimmer joints and steel girders to rafters and purlins.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public enum eBeamDrawingType
	{
		eBeamTrimmerJoint,
		eBaseSteelGirder,
		eBeamAngleValley,
		eBeamRafter,
		eBeamTiePiece,
		eBeamValleyBoard,
		eBeamPurlin
	}
}
