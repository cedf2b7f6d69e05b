using FenviVan.MelvaTix.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class EavesBoard : BaseNcBeam
	{
		public virtual double Width { get; set; }

		public virtual bool WithCreateEavesBoard { get; set; }
	}
}
