/*
 * Static access to three embedded resource tables in this assembly, for strings, images and GUIDs.
 * All three are created once, in the static constructor.
 */
using System.Resources;

namespace Brivelin.DalbeNia
{
	/// <summary>
	/// Helper class used to load resources from an embedded .Net resource files.
	/// </summary>
	public sealed class ResourceHelper 
	{
      private static readonly ResourceManager strings;
    	private static readonly ResourceManager images;
    	private static readonly ResourceManager guids;

    	static ResourceHelper() {
        strings = new ResourceManager("Brivelin.DalbeNia.Resources.Strings", typeof(ResourceHelper).Assembly);
        images = new ResourceManager("Brivelin.DalbeNia.Resources.Images", typeof(ResourceHelper).Assembly);
        guids = new ResourceManager("Brivelin.DalbeNia.Resources.Guids", typeof (ResourceHelper).Assembly);
      }

      public static System.Drawing.Bitmap LoadBitmap(string name) {
        // Returns a new Bitmap built from the resource image, so each caller owns and should
        // dispose its copy.
        return new System.Drawing.Bitmap((System.Drawing.Image)images.GetObject(name));
      }

      public static string GetString(string name) {
        return strings.GetString(name);
      }

      public static System.Guid GetGuid(string guidName) {
        // The stored string must be in a valid Guid format, otherwise the Guid constructor throws.
        return new System.Guid(guids.GetString(guidName));
      }
	}
}
