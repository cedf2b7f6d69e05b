using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public class ParamDivideInvariable : ParamFieldDivider
	{
	}
}
