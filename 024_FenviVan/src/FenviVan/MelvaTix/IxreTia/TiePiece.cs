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

		public virtual eTiePieceAlignment Alignment { get; set; }

		public virtual eTiePieceLocation Location { get; set; }

		public virtual double LapDepth { get; set; }

		public virtual int PurlinIndex { get; set; }

		public virtual double SupportHeight { get; set; }

		public virtual double Width { get; set; }

		public virtual double Height { get; set; }

		public virtual eTiePieceType Type { get; set; }
	}
}
