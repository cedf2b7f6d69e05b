using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;

namespace Brivelin.PlugIns.DxfImport
{
	/// <summary>
	/// Helper class to handle resource access.
	/// </summary>
	public sealed class ResourceHelper
	{
		/// <summary>
        /// Resource manager responsible for strings.
        /// </summary>
        private static readonly ResourceManager rmStrings;

		/// <summary>
        /// Resource manager responsible for images.
        /// </summary>
        private static readonly ResourceManager rmImages;

		/// <summary>
        /// Initializes static data.
        /// </summary>
        static ResourceHelper()
        {
            // These names must match the embedded resource names in this assembly, or GetString
            // and LoadBitmap find nothing.
            rmStrings = new ResourceManager("Brivelin.PlugIns.DxfImport.Resources.Strings", typeof(ResourceHelper).Assembly);
            rmImages = new ResourceManager("Brivelin.PlugIns.DxfImport.Resources.Images", typeof(ResourceHelper).Assembly);
        }
        
		/// <summary>
        /// Gets a string value from string resources.
        /// </summary>
        /// <param name="name">Name of resource entry.</param>
        /// <returns>String resoure value.</returns>
        public static string GetString(string name)
        {
            // Returns null when the name is missing; the callers do not check for that.
            return rmStrings.GetString(name);
        }
        
		/// <summary>
        /// Gets a bitmap from image resources.
        /// </summary>
        /// <param name="name">Name of resource entry.</param>
        /// <returns>Bitmap from resources.</returns>
        public static Bitmap LoadBitmap(string name)
        {
            // Get bitmap from resources.
            return new Bitmap((Image)rmImages.GetObject(name));
        }
	}
}
