using System.Resources;

namespace Brivelin.ZenlaFen
{
    /// <summary>
    /// Static access to the program's embedded string resources. Lookups use the current UI culture.
    /// </summary>
    public sealed class ResourceHelper
    {
        private static readonly ResourceManager _rmStrings = new ResourceManager("Brivelin.ZenlaFen.Resources.Strings", typeof(ResourceHelper).Assembly);

        public static string GetString(string name)
        {
            // Returns null when the name is missing.
            return _rmStrings.GetString(name);
        }
    }
}
