using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>A roof's edge lengths and those of its dormers.</summary>
	public class RoofValues : CommonValues
	{
		public List<DormerValues> dormers = new List<DormerValues>();

		public RoofValues(string name, string storyName)
			: base(name, storyName)
		{
		}
	}
}
