using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamTiePiece : BaseNcBeam
	{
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
