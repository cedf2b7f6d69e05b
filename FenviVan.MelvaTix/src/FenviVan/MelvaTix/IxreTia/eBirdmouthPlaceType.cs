/*
 * A one-value enum; eHipValleyRafterToPurlin is 0 and the default.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public enum eBirdmouthPlaceType
	{
		eHipValleyRafterToPurlin
	}
}
