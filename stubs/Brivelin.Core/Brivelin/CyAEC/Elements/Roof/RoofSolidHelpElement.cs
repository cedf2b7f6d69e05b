// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	public class RoofSolidHelpElement : AECElement
	{
		public static bool TestCreate(RoofSolidHelpElement helpEle, RoofSolidHelpElement data)
		{
			return default(bool);
		}

		public virtual dynamic Tag { get; set; }

		public virtual dynamic distance { get; set; }

		public virtual dynamic layerProps { get; set; }
	}
}
