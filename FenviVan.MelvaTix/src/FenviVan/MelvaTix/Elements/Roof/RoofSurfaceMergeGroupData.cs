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

		/// <summary>The data of a member crease (of the section), or (without them) of one surface.</summary>
		public RoofSurfaceMergeGroupData(CyRoofSection section, CyRoofCreaseBase memberCrease, CyRoofSurface surface)
		{
			crease = memberCrease;
			this.surface = surface;
		}

		public virtual Poly3List holes { get; set; }

		public virtual CyRoofCreaseBase crease { get; set; }

		public virtual Brivelin.CySolid.Collections.SolidCollList diffSolids { get; set; }

		public virtual CyRoofSurface surface { get; set; }
	}
}
