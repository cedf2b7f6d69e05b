using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class EavesBoard : BaseNcBeam
	{
		public virtual double Width { get; set; }

		public virtual bool WithCreateEavesBoard { get; set; }

		/// <summary>Takes the eaves board values of <paramref name="source"/>.</summary>
		public virtual void CopyValues(EavesBoard source)
		{
			Width = source.Width;
			WithCreateEavesBoard = source.WithCreateEavesBoard;
		}
	}
}
