// Stand-in for the CAM library (FenviVan.RennotraCAM) that the roof library calls.
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.CAM;
using System;
using System.Collections.Generic;

namespace FenviVan.RennotraCAM.NcStruct.CAM.Drilling
{
	public class ParaDrillingEvent
	{
		public ParaDrillingEvent()
		{
		}

		public ParaDrillingEvent(NcPage ncPage, RayXYZ plumbLine, double drillDiameter)
		{
		}

		public virtual bool isAutoCnc { get; set; }

		public virtual NcPage ncPage { get; set; }

		public ParaDrillingEvent(BeamTiePiece tiePiece, BeamPurlin purlin, object drillDiameterPurlin)
		{
		}
	}
}
