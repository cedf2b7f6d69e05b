// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Model
{
    /// <summary>Where the environment looks for objects.</summary>
    public enum ObjectSearchScope
    {
        /// <summary>In the foils of one story</summary>
        ActiveStory,
        /// <summary>In the whole document</summary>
        Everthing
    }
}
