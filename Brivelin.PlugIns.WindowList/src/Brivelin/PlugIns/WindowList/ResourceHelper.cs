/*
 * Loads plug-in resources by name from three resource sets embedded in this assembly: strings,
 * images and GUID text. The static constructor sets up all three managers before any method runs,
 * and each method does a single lookup.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace Brivelin.PlugIns.WindowList {
	public sealed class ResourceHelper {
        static ResourceHelper()
        {
            stringResourceManager = new System.Resources.ResourceManager("Brivelin.PlugIns.WindowList.Resources.Strings", typeof(ResourceHelper).Assembly);
            imageResourceManager = new System.Resources.ResourceManager("Brivelin.PlugIns.WindowList.Resources.Images", typeof(ResourceHelper).Assembly);
            guidsResourceManager = new System.Resources.ResourceManager("Brivelin.PlugIns.WindowList.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

        public static Bitmap LoadBitmap(string name)
        {
            // The stored image is wrapped in a new Bitmap, so each call returns a separate object
            // the caller can dispose.
            return new Bitmap((Image)imageResourceManager.GetObject(name));
        }

        public static string GetString(string name)
        {
            return stringResourceManager.GetString(name);
        }

        public static Guid GetGuid(string guidName)
        {
            // Throws if the name is not found or its text is not a valid GUID.
            return new Guid(guidsResourceManager.GetString(guidName));
        }

        private static System.Resources.ResourceManager stringResourceManager;
        private static System.Resources.ResourceManager imageResourceManager;
        private static System.Resources.ResourceManager guidsResourceManager;
    }
}
