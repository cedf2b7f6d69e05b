// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The core's string resources; the stand-in has none of its own, so a string is its key.</summary>
    public static class ResourceHelper
    {
        public static string GetString(string name)
        {
            return name;
        }

        /// <summary>The core's images are not shipped: a blank placeholder, 16 or 32 pixels square as the name says.</summary>
        public static System.Drawing.Bitmap LoadBitmap(string name)
        {
            int size = name != null && name.EndsWith("16") ? 16 : 32;
            return new System.Drawing.Bitmap(size, size);
        }
    }
}
