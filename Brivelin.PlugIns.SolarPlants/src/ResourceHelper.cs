using System.Drawing;
using Brivelin.PlugIns.SolarPlants.Resources;

namespace Brivelin.PlugIns.SolarPlants
{
    /// <summary>
    /// The plug-in's strings and images by key.
    /// </summary>
    internal static class ResourceHelper
    {
        /// <summary>The string of that key; the key itself when there is none.</summary>
        internal static string GetString(string key)
        {
            return Strings.ResourceManager.GetString(key) ?? key;
        }

        internal static Bitmap LoadBitmap(string key)
        {
            return Images.ResourceManager.GetObject(key) as Bitmap;
        }
    }
}
