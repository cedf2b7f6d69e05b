// Stand-in for the program's missing core framework.
using System.Resources;

namespace Brivelin.CyMath
{
	/// <summary>
	/// The core's string resources.
	/// </summary>
	internal static class ResourceHelper
	{
		private static readonly ResourceManager resources = new ResourceManager("Brivelin.CyMath.ResourceHelper", typeof(ResourceHelper).Assembly);

		/// <summary>The string of that key; the key itself when there is none.</summary>
		public static string GetString(string key)
		{
			return resources.GetString(key) ?? key;
		}
	}
}
