// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC
{
	public class ViewAECProperties
	{
		public virtual bool RoofUseReplacementDraw { get; set; }

		public virtual dynamic RoofSurfaceLineProps { get; set; }

		public virtual dynamic RoofSurfaceFillProps { get; set; }
	}
}
