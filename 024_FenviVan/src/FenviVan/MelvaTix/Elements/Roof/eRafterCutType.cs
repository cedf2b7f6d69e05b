using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eRafterCutType
	{
		eCT_VertCuted,
		Birdsmouth,
		Automatic,
		Angle
	}
}
