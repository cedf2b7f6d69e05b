/*
 * Looks up strings, images and GUIDs in three resource sets of this assembly, and loads embedded
 * bitmap files scaled to a square.
 */
namespace Brivelin.PlugIns.RoofConsEx
{
  using System;
  using System.Text;
  using System.Resources;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Reflection;

  public sealed class ResourceHelper
  {
    private static ResourceManager stringRM;
    private static ResourceManager imageRM;
    private static ResourceManager guidRM;

    /// <summary>
    /// The managers are built once, before any member runs, and every lookup shares them.
    /// </summary>
    static ResourceHelper()
    {
      stringRM = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Strings",
                                     typeof(ResourceHelper).Assembly);

      imageRM = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Images",
                                     typeof(ResourceHelper).Assembly);

      guidRM = new ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Guids",
                                     typeof(ResourceHelper).Assembly);
    }

    public static Bitmap LoadBitmap(string name)
    {
    	// Copies the stored image into a new Bitmap the caller owns.
    	return new Bitmap((Image) imageRM.GetObject(name));
    }

    public static string GetString(string name)
    {
    	return stringRM.GetString(name);
    }

    public static Guid GetGuid(string guidName)
    {
      // The stored string must hold a valid Guid format, or the Guid constructor throws.
      return new Guid(guidRM.GetString(guidName));
    }

    public static Bitmap LoadBitmap(string name, int size)
    {
    	// Reads the manifest resource named by RoofConsEx's namespace plus "Images." and name,
    	// then rescales it to size by size pixels.
    	return new Bitmap(new Bitmap(typeof(RoofConsEx), "Images." + name), size, size);
    }
  }
}
