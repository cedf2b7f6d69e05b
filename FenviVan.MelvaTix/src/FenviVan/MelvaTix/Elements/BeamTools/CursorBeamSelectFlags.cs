/*
 * Five cursor modes for beam selection, numbered 0 to 4.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	public enum CursorBeamSelectFlags
	{
		boxed,
		boxArrow,
		plane,
		line,
		cross
	}
}
