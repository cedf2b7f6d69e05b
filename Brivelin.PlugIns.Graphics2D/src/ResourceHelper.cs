/*
 * Gives static access to three resource tables embedded in this assembly: strings, images and GUID
 * texts. The static constructor creates all three managers once, before any member is used. Each
 * getter then looks up its entry by name.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Brivelin.PlugIns.Graphics2D
{
    /// <summary>
    /// Helps to get resource entries.
    /// </summary>
    public sealed class ResourceHelper
    {
        private static ResourceManager stringResources;

        private static ResourceManager imageResources;

        private static ResourceManager guids;

        static ResourceHelper()
        {
            stringResources = new ResourceManager("Brivelin.PlugIns.Graphics2D.Resources.Strings",
                                                  typeof (ResourceHelper).Assembly);
            imageResources = new ResourceManager("Brivelin.PlugIns.Graphics2D.Resources.Images",
                                                 typeof (ResourceHelper).Assembly);
            guids = new ResourceManager("Brivelin.PlugIns.Graphics2D.Resources.Guids",
                                        typeof (ResourceHelper).Assembly);
        }

        /// <summary>
        /// A new Bitmap is built from the stored image, so the caller receives its own bitmap
        /// rather than the manager's object.
        /// </summary>
        public static Bitmap LoadBitmap(string name)
        {
            return new Bitmap((Image) imageResources.GetObject(name));
        }

        public static string GetString(string name)
        {
            return stringResources.GetString(name);
        }

        /// <summary>
        /// The GUID is stored as text and parsed here, so a malformed entry makes the Guid
        /// constructor throw a FormatException.
        /// </summary>
        public static Guid GetGuid(string guidName)
        {
            return new Guid(guids.GetString(guidName));
        }
    }
}
