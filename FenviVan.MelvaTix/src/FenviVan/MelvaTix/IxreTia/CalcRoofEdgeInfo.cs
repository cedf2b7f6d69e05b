using Brivelin.CyRoof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class CalcRoofEdgeInfo
	{
		public CalcRoofEdgeInfo()
		{
		}

		public CalcRoofEdgeInfo(List<CyRoofStyle> surfaceList)
		{
		}

		// Roof engine: typing the merged roofs' edges and pairing their neighbours is the roof engine's; the stand-in leaves the edges' infos as they are.
		public virtual void Calc()
		{
		}
	}
}
