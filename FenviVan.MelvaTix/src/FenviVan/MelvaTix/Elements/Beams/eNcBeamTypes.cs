/*
 * Lists the NC beam types, of which FreeTimber is the only value.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public enum eNcBeamTypes
	{
		FreeTimber
	}
}
