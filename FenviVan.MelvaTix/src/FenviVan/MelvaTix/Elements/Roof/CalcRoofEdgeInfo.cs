using Brivelin.CyRoof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// The edge infos (type, neighbour) of a roof style's surfaces. The roof engine computes them here; the
	/// stand-in's style sets them when it computes its surfaces (CyRoofStyle.ComputeRoof), so nothing is left to do.
	/// </summary>
	public class CalcRoofEdgeInfo
	{
		public CalcRoofEdgeInfo()
		{
		}

		public CalcRoofEdgeInfo(CyRoofStyle roof)
		{
		}

		// Roof engine: the stand-in's style has set the edge infos with its surfaces.
		public virtual void Calc()
		{
		}
	}
}
