using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BeamPurlin : BaseNcBeam
	{
		public virtual bool IsManuel(object removed_CNC)
		{
			return default(bool);
		}

		public virtual double CrossSectionHeight { get; set; }

		public virtual dynamic Bough { get; set; }

		public virtual dynamic NcBeamProperties { get; set; }
	}
}
