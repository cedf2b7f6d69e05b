using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eRafterRidgeType
	{
		None,
		BIRDSMOUTH,
		EXACT,
		Sharp,
		Direct
	}
}
