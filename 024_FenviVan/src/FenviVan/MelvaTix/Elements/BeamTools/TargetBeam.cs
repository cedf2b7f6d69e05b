using FenviVan.MelvaTix.Elements.Beams;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	public class TargetBeam
	{
		public TargetBeam()
		{
		}

		public TargetBeam(AECNcNodeElement beam)
		{
		}
	}
}
