using System;
using System.Reflection;
using System.Resources;
using System.Drawing;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// Resource lookups for this plug-in assembly; the three managers are created once, on first
    /// use of the class.
    /// </summary>
    public sealed class ResourceHelper
    {
        private static ResourceManager stringResManager;
        private static ResourceManager imageResManager;
        private static ResourceManager guidResManager;

        static ResourceHelper()
        {
            stringResManager = new ResourceManager("Brivelin.PlugIns.Quantities.Resources.Strings", typeof(ResourceHelper).Assembly);
            imageResManager = new ResourceManager("Brivelin.PlugIns.Quantities.Resources.Images", typeof(ResourceHelper).Assembly);
            guidResManager = new ResourceManager("Brivelin.PlugIns.Quantities.Resources.Guids", typeof(ResourceHelper).Assembly);
        }

        #region public static methods

        /// <summary>
        /// Reads a bitmap from the embedded resources.
        /// </summary>
        /// <param name="name">The name of the bitmap</param>
        /// <returns>An instance of class 'Bitmap' containing the image.</returns>
        public static Bitmap LoadBitmap(string name)
        {
            // Copies the resource image into a new Bitmap, so the caller owns the result; a
            // missing name fails here instead of returning null.
            return new Bitmap((Image)imageResManager.GetObject(name));
        }

        /// <summary>
        /// Reads a string from the embedded resources.
        /// </summary>
        /// <param name="name">The name of the string.</param>
        /// <returns>A string object.</returns>
        public static string GetString(string name)
        {
            // Returns null when the name is not found in the string table.
            return stringResManager.GetString(name);
        }

        /// <summary>
        /// Reads a guid string from the embedded resources and converts it to a Guid object.
        /// </summary>
        /// <param name="guidName">The name of the guid string.</param>
        /// <returns>A Guid object that corresponds to the guid string.</returns>
        public static Guid GetGuid(string guidName)
        {
            // Throws when the name is missing or the stored text is not a valid Guid.
            return new Guid(guidResManager.GetString(guidName));
        }

        #endregion public static methods
    }
}
