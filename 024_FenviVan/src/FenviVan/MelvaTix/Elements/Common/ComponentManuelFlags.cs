using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Common
{
	public enum ComponentManuelFlags
	{
		geometrical,
		roofAutoPlaced,
		NoCalcChildren,
		CalcChildsOfArea,
		IsManual,
		material,
		copied,
		transformed,
		rotated,
		removed_CNC
	}
}
