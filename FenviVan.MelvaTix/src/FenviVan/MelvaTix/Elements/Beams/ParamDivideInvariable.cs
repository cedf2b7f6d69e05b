/*
 * A field divider that adds no members to ParamFieldDivider.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
	public class ParamDivideInvariable : ParamFieldDivider
	{
	}
}
