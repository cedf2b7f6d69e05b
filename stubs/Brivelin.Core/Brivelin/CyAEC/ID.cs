// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC
{
    /// <summary>The sub types that properties are registered under.</summary>
    public static class ID
    {
        /// <summary>The sub type of properties common to all elements of a type.</summary>
        public const int Common = 0;
    }
}
