/*
 * Dormer values, built only by passing name and storyName to CommonValues.
 */
using System;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>A dormer's edge lengths.</summary>
	public class DormerValues : CommonValues
	{
		public DormerValues(string name, string storyName)
			: base(name, storyName)
		{
		}
	}
}
