using System;
using FenviVan.MelvaTix.Elements.Roof;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class TiePiece
	{
		public TiePiece()
		{
		}

		/// <summary>A tie piece of the kind for the crease.</summary>
		public TiePiece(Crease data, eTiePieceType eCollarBeam)
		{
			Type = eCollarBeam;
		}

		public virtual bool Create { get; set; }

		public virtual eTiePieceAlignment Alignment { get; set; }

		public virtual eTiePieceLocation Location { get; set; }

		public virtual double LapDepth { get; set; }

		public virtual int PurlinIndex { get; set; }

		public virtual double SupportHeight { get; set; }

		public virtual double Width { get; set; }

		public virtual double Height { get; set; }

		/// <summary>Whether the tie piece is drilled to the rafters (and with what diameter).</summary>
		public virtual bool CreateDrillRafter { get; set; }

		public virtual double DrillDiameterRafter { get; set; }

		/// <summary>Whether the tie piece is drilled to the purlin (and with what diameter).</summary>
		public virtual bool CreateDrillPurlin { get; set; }

		public virtual double DrillDiameterPurlin { get; set; }

		/// <summary>How far the cut at the tie piece's ends reaches back.</summary>
		public virtual double CutProjection { get; set; }

		public virtual eTiePieceType Type { get; set; }
	}
}
