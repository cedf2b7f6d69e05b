using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class CalcRoofEdgeInfo
	{
		public CalcRoofEdgeInfo()
		{
		}

		public CalcRoofEdgeInfo(object roof)
		{
		}

		public virtual void Calc()
		{
		}
	}
}
