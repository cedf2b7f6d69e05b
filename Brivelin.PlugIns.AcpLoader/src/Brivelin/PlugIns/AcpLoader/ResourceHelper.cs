using System;
using Brivelin.CyUtil;
using System.Resources;
using System.Drawing;
using System.Reflection;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Resource helper.
    /// </summary>
    public sealed class ResourceHelper
    {
        #region Private and public members

        private static readonly System.Resources.ResourceManager resManStrings;
        private static readonly System.Resources.ResourceManager resManImages;

        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor to initialize static fields.
        /// </summary>
        static ResourceHelper()
        {
            // Both managers read resources embedded in this assembly. If a base name does not
            // match an embedded resource, every lookup throws MissingManifestResourceException.
            resManStrings = new System.Resources.ResourceManager("Brivelin.PlugIns.AcpLoader.Resources.Strings", Assembly.GetExecutingAssembly());
            resManImages = new System.Resources.ResourceManager("Brivelin.PlugIns.AcpLoader.Resources.Images", Assembly.GetExecutingAssembly());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets string resource.
        /// </summary>
        /// <param name="name">Name of the string resource.</param>
        /// <returns>Return the string.</returns>
        public static string GetString(string name)
        {
            // Returns null when the name is not present.
            return resManStrings.GetString(name);
        }

        /// <summary>
        /// Loads a bitmap.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <returns>Returns the bitmap.</returns>
        public static Bitmap LoadBitmap(string name)
        {
            // The cast throws if the resource exists but is not an Image. On success the caller
            // owns a new Bitmap; a missing name gives null and a logged warning.
            Image img = (Image)resManImages.GetObject(name);
            if (img != null)
            {
                return new Bitmap(img);
            }

            Logging.Log(null, "ResourceHelper.LoadBitmap",
                String.Format("Image '{0}' not found.", name),
                LoggingType.Warning);

            return null;
        }

        #endregion
    }
}
