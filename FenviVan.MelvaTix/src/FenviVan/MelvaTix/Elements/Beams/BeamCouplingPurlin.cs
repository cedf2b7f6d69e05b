using Brivelin.CyMath;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamCouplingPurlin : BaseNcBeam
	{
		public BeamCouplingPurlin()
		{
		}

		public BeamCouplingPurlin(Document document, Matrix34 beamMat, double length, BaseNcBeamProperties newBeamProps)
			: base(document, beamMat, length, newBeamProps)
		{
		}

		/// <summary>A coupling purlin read back (the copy of a buffered roof, the undo manager's copy).</summary>
		protected BeamCouplingPurlin(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
