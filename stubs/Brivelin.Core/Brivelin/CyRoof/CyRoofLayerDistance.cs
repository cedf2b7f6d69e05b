// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofLayerDistance
	{
		public virtual double distance { get; set; }

		public virtual CyRoofCreaseBase creaseReference { get; set; }

		public virtual bool projectionZero { get; set; }
	}
}
