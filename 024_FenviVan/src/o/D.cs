using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace o
{
	public class D
	{
		public virtual FenviVan.MelvaTix.Elements.BaseNcBeam parentBeam { get; set; }

		public virtual NcBaseObj ncNode { get; set; }

		public virtual bool isCutedOnHipEdge { get; set; }

		public virtual bool isCutedOnValleyEdge { get; set; }

		public virtual CyRoofSurface parentSurface { get; set; }

		public virtual fj axisEdgeRefs { get; set; }
	}
}
