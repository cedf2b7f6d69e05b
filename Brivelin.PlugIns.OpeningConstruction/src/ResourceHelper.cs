/*
 * Gives static access to resources embedded in this plug-in assembly: localized strings, images
 * and icons, and GUIDs stored as text. The static constructor creates one ResourceManager for each
 * of the three resource sets, and every lookup goes through those managers.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.PlugIns.OpeningConstruction.Objects;
namespace Brivelin.PlugIns.OpeningConstruction
{
	public sealed class ResourceHelper
	{
		private static readonly System.Resources.ResourceManager stringResources;
		private static readonly System.Resources.ResourceManager imageResources;
		private static readonly System.Resources.ResourceManager guidResources;
		static ResourceHelper()
		{
			stringResources = new System.Resources.ResourceManager("Brivelin.PlugIns.OpeningConstruction.Resources.Strings",
				typeof (ResourceHelper).Assembly);
			imageResources = new System.Resources.ResourceManager("Brivelin.PlugIns.OpeningConstruction.Resources.Images",
				typeof (ResourceHelper).Assembly);
			guidResources = new System.Resources.ResourceManager("Brivelin.PlugIns.OpeningConstruction.Resources.Guids",
				typeof (ResourceHelper).Assembly);
		}
		public static Bitmap LoadBitmap(string name)
		{
			// The stored image is copied into a new Bitmap, so each caller gets its own instance
			// to dispose.
			return new Bitmap((Image) imageResources.GetObject(name));
		}
		public static Icon LoadIcon(string name, int width, int height)
		{
			// This Icon constructor selects the version of the stored icon that best matches the
			// requested width and height.
			return new Icon((Icon) imageResources.GetObject(name), width, height);
		}
		public static string GetString(string name)
		{
			return stringResources.GetString(name);
		}
		public static Guid GetGuid(string guidName)
		{
			// The GUID is stored as text. A missing name gives null and the Guid constructor then
			// throws, as it also does on malformed text.
			return new Guid(guidResources.GetString(guidName));
		}
	}
}
