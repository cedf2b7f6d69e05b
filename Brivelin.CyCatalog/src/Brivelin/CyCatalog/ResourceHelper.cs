using System.Resources;

namespace Brivelin.CyCatalog
{
	/// <summary>
	/// Loads strings from the resource file embedded in this assembly.
	/// </summary>
	public sealed class ResourceHelper
	{
		static ResourceHelper()
		{
			stringResourceManager = new ResourceManager("Brivelin.CyCatalog.Resources.Strings", typeof(ResourceHelper).Assembly);
		}

		public static string GetString(string name)
		{
			return stringResourceManager.GetString(name);
		}

		private static ResourceManager stringResourceManager;
	}
}
