/*
 * Gives static access to three resource sets embedded in the plugin assembly: strings, images and
 * GUIDs. They are created once in the static constructor. Bitmaps are returned as new Bitmap
 * copies of the stored image, and GUIDs are stored as strings and parsed on each call.
 */
using System;
using System.Text;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Helper for loading strings and images from .resx resources.
	/// </summary>
	public sealed class ResourceHelper
	{
		private static ResourceManager res;
		private static ResourceManager imageResources;
		private static ResourceManager guidResources;

		static ResourceHelper()
		{
			res = new ResourceManager("Brivelin.PlugIns.StairConstruction.Resources.Strings", typeof(ResourceHelper).Assembly);
			imageResources = new ResourceManager("Brivelin.PlugIns.StairConstruction.Resources.Images", typeof(ResourceHelper).Assembly);
			guidResources = new ResourceManager("Brivelin.PlugIns.StairConstruction.Resources.Guids", typeof(ResourceHelper).Assembly);
		}


		public static Bitmap LoadBitmap(string name)
		{
			return new Bitmap((Image)imageResources.GetObject(name));
		}

		public static string GetString(string name)
		{
			return res.GetString(name);
		}

		/// <summary>
		/// A missing name yields null from GetString, which makes the Guid constructor throw.
		/// </summary>
		public static Guid GetGuid(string guidName)
		{
			return new Guid(guidResources.GetString(guidName));
		}
	}
}
