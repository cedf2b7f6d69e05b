// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Model
{
    /// <summary>Where BEnvironment.GetObjects looks.</summary>
    public enum ObjectSearchScope
    {
        /// <summary>The whole document: its model and all its foils.</summary>
        Everthing,
        /// <summary>Below the object handed in only.</summary>
        Object,
    }
}
