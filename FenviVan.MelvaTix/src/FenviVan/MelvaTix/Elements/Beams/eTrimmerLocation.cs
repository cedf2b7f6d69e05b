/*
 * Names the four sides on which a trimmer can be placed.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Beams
{
	public enum eTrimmerLocation
	{
		left,
		right,
		top,
		bottom
	}
}
