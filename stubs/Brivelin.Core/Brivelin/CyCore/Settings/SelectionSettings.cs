// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Settings
{
    /// <summary>How objects are picked in the views.</summary>
    public class SelectionSettings
    {
        /// <summary>How far from an object (in pixels) a click still picks it.</summary>
        public int SelectionRadius { get; set; } = 4;
    }
}
