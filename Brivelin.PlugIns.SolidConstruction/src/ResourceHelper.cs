using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.SolidConstruction
{
	/// <summary>
	/// Static facade over the plug-in's three embedded resource tables (strings, images, GUIDs).
	/// </summary>
	public sealed class ResourceHelper
	{
		private static ResourceManager stringResources;
		private static ResourceManager imageResources;
		private static ResourceManager guidResources;
		static ResourceHelper()
		{
			stringResources = new ResourceManager("Brivelin.PlugIns.SolidConstruction.Resources.Strings", typeof(ResourceHelper).Assembly);
			imageResources = new ResourceManager("Brivelin.PlugIns.SolidConstruction.Resources.Images", typeof(ResourceHelper).Assembly);
			guidResources = new ResourceManager("Brivelin.PlugIns.SolidConstruction.Resources.Guids", typeof(ResourceHelper).Assembly);
		}
		public static Bitmap GetBitmap(string name)
		{
			// A copy of the resource image, owned by the caller.
			return new Bitmap((Image)imageResources.GetObject(name));
		}
		public static string GetString(string name)
		{
			return stringResources.GetString(name);
		}
		public static Guid GetGuid(string guidName)
		{
			return new Guid(guidResources.GetString(guidName));
		}
	}
}
