/*
 * Declares an empty public interface with no members of its own.
 */
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	public interface IBarNcBaseProperties
	{
	}
}
