using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class RoofSurfaceMergeGroupData
	{
		public RoofSurfaceMergeGroupData()
		{
		}

		public RoofSurfaceMergeGroupData(CyRoofSection section, CyRoofCreaseBase memberCrease, object value)
		{
		}

		public virtual Poly3List holes { get; set; }

		public virtual CyRoofCreaseBase crease { get; set; }

		public virtual dynamic diffSolids { get; set; }

		public virtual dynamic surface { get; set; }
	}
}
