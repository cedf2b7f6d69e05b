/*
 * Loads strings, images and GUIDs by name from three resource sets embedded in this assembly, one
 * ResourceManager each, all created once in the static constructor. Each lookup logs an error
 * through Logging when the name is missing, then falls back in its own way: null for images, the
 * missing value itself for strings and a fresh GUID for GUIDs.
 */
namespace Brivelin.PlugIns.ConstructionalParts
{
    using System;
    using System.Drawing;
    using System.Resources;

    using Brivelin.CyUtil;

    public sealed class ResourceHelper
    {
        private static readonly ResourceManager Strings;
        private static readonly ResourceManager Images;
        private static readonly ResourceManager Guids;

        static ResourceHelper()
        {
            Strings = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Strings", typeof(ResourceHelper).Assembly);
            Images = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Images", typeof(ResourceHelper).Assembly);
            Guids = new ResourceManager("Brivelin.PlugIns.ConstructionalParts.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

        public static Bitmap LoadBitmap(string name)
        {
            // The cast throws if the named resource exists but is not an Image; a missing name
            // gives null and takes the branch below.
            var image = (Image) Images.GetObject(name);
            if (image == null)
            {
                Logging.Log(null, "ResourceHelper.LoadBitmap", $"Image '{name}' not found.", LoggingType.Error);
                return null;
            }

            // Returns a new Bitmap built from the resource image, so each caller gets its own
            // object.
            return new Bitmap(image);
        }

        public static string GetString(string name)
        {
            var str = Strings.GetString(name);
            if (string.IsNullOrEmpty(str))
            {
                Logging.Log(null, "ResourceHelper.GetString", $"String '{name}' not found.", LoggingType.Error);
            }

            return str;
        }

        public static Guid GetGuid(string guidName)
        {
            var guid = Guids.GetString(guidName);
            if (string.IsNullOrEmpty(guid))
            {
                Logging.Log(null, "ResourceHelper.GetGuid", $"Guid '{guidName}' not found.", LoggingType.Error);
                // A missing name yields a new random GUID on every call, so two calls for the same
                // name never agree; a stored string that is not a valid GUID makes the Guid
                // constructor below throw.
                return Guid.NewGuid();
            }

            return new Guid(guid);
        }
    }
}
