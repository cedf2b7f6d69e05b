/*
 * Loads strings, images and GUIDs by name from three resource tables embedded in this assembly,
 * each read through its own static ResourceManager created once.
 */
namespace Brivelin.PlugIns.Update
{
    using System;
    using System.Drawing;
    using System.Resources;

    public sealed class ResourceHelper
    {
        private static readonly ResourceManager _rmStrings = new ResourceManager("Brivelin.PlugIns.Update.Resources.Strings", typeof(ResourceHelper).Assembly);
        private static readonly ResourceManager _rmImages = new ResourceManager("Brivelin.PlugIns.Update.Resources.Images", typeof(ResourceHelper).Assembly);
        private static readonly ResourceManager _rmGuids = new ResourceManager("Brivelin.PlugIns.Update.Resources.Guids", typeof(ResourceHelper).Assembly);

        public static Bitmap LoadBitmap(string name)
        {
            // Wraps the stored image in a new Bitmap, so each caller gets a separate bitmap to
            // own.
            return new Bitmap((Image) _rmImages.GetObject(name));
        }

        public static string GetString(string name)
        {
            return _rmStrings.GetString(name);
        }

        public static Guid GetGuid(string guidName)
        {
            // The GUID is stored as text, so a missing or malformed entry makes the Guid
            // constructor throw.
            return new Guid(_rmGuids.GetString(guidName));
        }
    }
}
