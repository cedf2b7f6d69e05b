using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// The tag of a hole in a crease's roof surface that is an opening (besides roof windows) the rafters
	/// are cut at: by the hole's own outline, when a rafter axis runs through it.
	/// </summary>
	public class OpeningHoleTag
	{
	}
}
