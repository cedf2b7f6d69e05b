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

		public virtual void Calc()
		{
		}
	}
}
