using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class ReplacementOpening
	{
		public ReplacementOpening()
		{
		}

		public ReplacementOpening(BaseChimney c, BaseRoofCrease parentCreaseElement)
		{
		}
	}
}
