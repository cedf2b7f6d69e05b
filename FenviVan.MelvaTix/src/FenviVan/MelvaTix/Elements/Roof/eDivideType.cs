/*
 * Two divide types; between_variable is 0 and thus the default.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eDivideType
	{
		between_variable,
		between_invariable
	}
}
