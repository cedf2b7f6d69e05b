using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class BaseTiePiece : BaseNcBeam
	{
		public virtual Roof.RoofCreaseProperties CreaseProperties { get; set; }

		// Rendering: the material references are the renderer's; the stand-in keeps none.
		public virtual void InitMatRefsFromSectData()
		{
		}
	}
}
