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

		/// <summary>The hole a chimney cuts into the crease's surface (the tag of that hole).</summary>
		public ReplacementOpening(BaseChimney c, BaseRoofCrease parentCreaseElement)
		{
			Chimney = c;
			ParentCreaseElement = parentCreaseElement;
		}

		public BaseChimney Chimney { get; private set; }

		public BaseRoofCrease ParentCreaseElement { get; private set; }
	}
}
