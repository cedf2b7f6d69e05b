using System;
using FenviVan.MelvaTix.Elements.Roof;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class TiePiece
	{
		public TiePiece()
		{
		}

		public TiePiece(Crease data, object eCollarBeam)
		{
		}

		public virtual bool Create { get; set; }

		public virtual dynamic Alignment { get; set; }

		public virtual dynamic Location { get; set; }

		public virtual double LapDepth { get; set; }

		public virtual int PurlinIndex { get; set; }

		public virtual dynamic SupportHeight { get; set; }

		public virtual dynamic Width { get; set; }

		public virtual dynamic Height { get; set; }

		public virtual eTiePieceType Type { get; set; }
	}
}
