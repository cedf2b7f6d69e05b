using Brivelin.CyMath;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamCouplingPurlin : BaseNcBeam
	{
		public BeamCouplingPurlin()
		{
		}

		public BeamCouplingPurlin(Document document, Matrix34 beamMat, double length, BaseNcBeamProperties newBeamProps)
			: base(document, beamMat, length, newBeamProps)
		{
		}
	}
}
