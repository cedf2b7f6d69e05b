/*
 * A crease type enum with one value, Valley, which is 0.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public enum eCreaseTyp
	{
		Valley
	}
}
