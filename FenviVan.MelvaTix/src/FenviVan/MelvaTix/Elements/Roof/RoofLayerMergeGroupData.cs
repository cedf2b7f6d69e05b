using Brivelin.CyRoof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class RoofLayerMergeGroupData
	{
		/// <summary>The cladding layer of each roof of the group, in the order of the group's roofs.</summary>
		public virtual List<CyRoofStyle> surfaceCladdings { get; set; }

		public RoofLayerMergeGroupData()
		{
		}

		public RoofLayerMergeGroupData(List<CyRoofStyle> list)
		{
			surfaceCladdings = list;
		}
	}
}
