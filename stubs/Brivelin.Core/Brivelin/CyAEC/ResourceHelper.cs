// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Resources;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// The core's string resources.
	/// </summary>
	public static class ResourceHelper
	{
		private static readonly ResourceManager resources = new ResourceManager("Brivelin.CyAEC.ResourceHelper", typeof(ResourceHelper).Assembly);

		/// <summary>The string of that key; the key itself when there is none.</summary>
		public static string GetString(string key)
		{
			return resources.GetString(key) ?? key;
		}
	}
}
