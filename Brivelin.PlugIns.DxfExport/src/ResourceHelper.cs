using System.Resources;

namespace Brivelin.PlugIns.DxfExport
{
	/// <summary>
	/// Helper class to handle resource access.
	/// </summary>
	public sealed class ResourceHelper
	{
		/// <summary>
		/// Resource manager responsible for strings.
		/// </summary>
		private static readonly ResourceManager rmStrings = new ResourceManager("Brivelin.PlugIns.DxfExport.Resources.Strings", typeof(ResourceHelper).Assembly);

		/// <summary>
		/// Gets a string value from string resources.
		/// </summary>
		/// <param name="name">Name of resource entry.</param>
		/// <returns>String resource value.</returns>
		public static string GetString(string name)
		{
			return rmStrings.GetString(name);
		}
	}
}
