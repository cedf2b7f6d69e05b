/*
 * Loads the converter's strings and images from resources embedded in its assembly, through two
 * resource managers that the static constructor builds once, before either method runs.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Helper for loading strings and images from the converter's .resx resources.
	/// </summary>
	internal sealed class ResourceHelper
	{
		private static ResourceManager res;
		private static ResourceManager imageResources;

		static ResourceHelper()
		{
			res = new ResourceManager("Brivelin.PlugIns.Converter.Resources.Strings", typeof(ResourceHelper).Assembly);
			imageResources = new ResourceManager("Brivelin.PlugIns.Converter.Resources.Images", typeof(ResourceHelper).Assembly);
		}

		public static string GetString(string name)
		{
			// Looked up for the current UI culture; a missing name gives null.
			return res.GetString(name);
		}

		public static Bitmap LoadBitmap(string name)
		{
			// Each call returns a new Bitmap copied from the resource image, so the caller may
			// dispose it.
			return new Bitmap((Image)imageResources.GetObject(name));
		}
	}
}
