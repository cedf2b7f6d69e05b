using Brivelin.CyRoof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class RoofLayerMergeGroupData
	{
		public virtual dynamic surfaceCladdings { get; set; }

		public RoofLayerMergeGroupData()
		{
		}

		public RoofLayerMergeGroupData(List<CyRoofStyle> list)
		{
		}
	}
}
