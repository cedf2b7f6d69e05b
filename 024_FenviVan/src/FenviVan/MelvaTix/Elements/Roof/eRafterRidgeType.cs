using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eRafterRidgeType
	{
		BIRDSMOUTH,
		EXACT,
		Sharp,
		Direct
	}
}
