/*
 * Loads strings, images and GUID text from three resource sets embedded in this assembly. Each set
 * has its own ResourceManager, created once in the static constructor and shared by all calls.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Text;

namespace Brivelin.PlugIns.RoofConstruction
{
	public sealed class ResourceHelper
	{
		static ResourceManager resourceMan;
		
		static ResourceManager imageMan;
		
		static ResourceManager guidMan;

		static ResourceHelper()
		{
			resourceMan = new ResourceManager("Brivelin.PlugIns.RoofConstruction.Resources.Strings", typeof(ResourceHelper).Assembly);
			imageMan = new ResourceManager("Brivelin.PlugIns.RoofConstruction.Resources.Images", typeof (ResourceHelper).Assembly);
			guidMan = new ResourceManager("Brivelin.PlugIns.RoofConstruction.Resources.Guids", typeof (ResourceHelper).Assembly);
		}

		/// <summary>
		/// Returns a new Bitmap drawn from the stored image, so each caller gets a separate
		/// instance.
		/// </summary>
		public static Bitmap LoadBitmap(string name)
		{
			return new Bitmap((Image) imageMan.GetObject(name));
		}
		
		public static string GetString(string name)
		{
			return resourceMan.GetString(name);
		}

		/// <summary>
		/// Parses the stored text with the Guid constructor, which throws if the text is not in
		/// GUID format.
		/// </summary>
		public static Guid GetGuid(string guidName)
		{
			return new Guid(guidMan.GetString(guidName));
		}
	}
}
