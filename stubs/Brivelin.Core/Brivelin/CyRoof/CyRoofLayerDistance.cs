// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofLayerDistance
	{
		public virtual dynamic distance { get; set; }

		public virtual dynamic creaseReference { get; set; }

		public virtual bool projectionZero { get; set; }
	}
}
