// Stand-in for the CAM library (FenviVan.RennotraCAM) that the roof library calls.
using FenviVan.MelvaTix.Elements.Beams;
using System;
using System.Collections.Generic;

namespace FenviVan.RennotraCAM.NcStruct.CAM.Marking
{
	public class ParaMarkingEvent
	{
		public ParaMarkingEvent()
		{
		}

		public ParaMarkingEvent(BeamPurlin purlin, BeamTiePiece tiePiece)
		{
		}

		public bool isAutoCnc { get; set; }
	}
}
