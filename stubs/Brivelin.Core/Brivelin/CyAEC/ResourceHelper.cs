// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC
{
	public static class ResourceHelper
	{
		public static string GetString(string value)
		{
			return default(string);
		}
	}
}
