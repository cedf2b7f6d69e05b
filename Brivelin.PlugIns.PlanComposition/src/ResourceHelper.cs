/*
 * Reads strings, images and GUIDs from three embedded resource sets of this assembly, whose
 * managers are created once in the static constructor.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.PlanComposition
{
	public sealed class ResourceHelper
	{
		private static ResourceManager stringResources;
		private static ResourceManager imageResources;
		private static ResourceManager guidResources;
		static ResourceHelper()
		{
			stringResources = new ResourceManager("Brivelin.PlugIns.PlanComposition.Resources.Strings", typeof(ResourceHelper).Assembly);
			imageResources = new ResourceManager("Brivelin.PlugIns.PlanComposition.Resources.Images", typeof(ResourceHelper).Assembly);
			guidResources = new ResourceManager("Brivelin.PlugIns.PlanComposition.Resources.Guids", typeof(ResourceHelper).Assembly);
		}
		public static Bitmap LoadBitmap(string name)
		{
			// Returns a new Bitmap built from the stored image rather than the resource object
			// itself.
			return new Bitmap((Image)imageResources.GetObject(name));
		}
		public static Icon LoadIcon(string name, int width, int height)
		{
			return new Icon((Icon)imageResources.GetObject(name), width, height);
		}
		public static string GetString(string name)
		{
			return stringResources.GetString(name);
		}
		public static Guid GetGuid(string guidName)
		{
			// GUIDs are stored as strings and parsed here; a missing or malformed entry makes the
			// Guid constructor throw.
			return new Guid(guidResources.GetString(guidName));
		}
	}
}
