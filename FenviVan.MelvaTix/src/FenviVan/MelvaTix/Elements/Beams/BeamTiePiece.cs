using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class BeamTiePiece : BaseNcBeam
	{
		/// <summary>Read back (the copy of a buffered roof, the undo manager's copy).</summary>
		protected BeamTiePiece(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BeamTiePiece()
		{
		}

		public BeamTiePiece(Document doc, BaseNcBeamProperties cloned_txp)
			: base(doc, cloned_txp)
		{
		}

		/// <summary>The beam's properties (BeamProperties under the name its callers use).</summary>
		public virtual BaseNcBeamProperties NcBeamProperties
		{
			get { return BeamProperties; }
			set { BeamProperties = value; }
		}
	}
}
