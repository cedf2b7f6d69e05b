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

		/// <summary>The beam as a target the cursor marks.</summary>
		public TargetBeam(AECNcNodeElement beam)
		{
			Beam = beam;
		}

		public AECNcNodeElement Beam { get; private set; }
	}
}
