using Brivelin.CyCore;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamPurlin : BaseNcBeam
	{
		/// <summary>Read back (the copy of a buffered roof, the undo manager's copy).</summary>
		protected BeamPurlin(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>The beam's properties (BeamProperties under the name its callers use).</summary>
		public virtual BaseNcBeamProperties NcBeamProperties
		{
			get { return BeamProperties; }
			set { BeamProperties = value; }
		}

		public BeamPurlin()
		{
		}

		public BeamPurlin(Document document, Matrix34 beamTrans, double length, BaseNcBeamProperties beamProp)
			: base(document, beamTrans, length, beamProp)
		{
		}
	}
}
