// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI
{
    /// <summary>The GUI library's string resources; the stand-in has none of its own, so a string is its key.</summary>
    public static class ResourceHelper
    {
        public static string GetString(string name)
        {
            return name;
        }
    }
}
