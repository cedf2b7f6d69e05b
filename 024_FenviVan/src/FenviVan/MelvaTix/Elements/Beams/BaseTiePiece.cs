using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BaseTiePiece : BaseNcBeam
	{
		public virtual dynamic CreaseProperties { get; set; }

		public virtual void InitMatRefsFromSectData()
		{
		}
	}
}
