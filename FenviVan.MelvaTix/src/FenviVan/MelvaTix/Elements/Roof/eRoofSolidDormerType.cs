/*
 * Two dormer modes; eNoDormers, being 0, is the default value.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eRoofSolidDormerType
	{
		eNoDormers,
		eDefault
	}
}
