/*
 * Two wind zone calculation methods; eDIN1055 is 0, the default.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eWindZoneCalcMethod
	{
		eDIN1055,
		eRuscheweyhSolar
	}
}
