using System;
using System.Collections.Generic;

namespace o
{
	public class E
	{
		public virtual bool drillRafterPlaced { get; set; }

		public virtual FenviVan.MelvaTix.IxreTia.TiePiece tiePieceTemplate { get; set; }

		public virtual fk cutInfo { get; set; }

		public virtual FenviVan.MelvaTix.Elements.Beams.BeamTiePiece parentTiePice { get; set; }

		public virtual E neighBour { get; set; }
	}
}
