// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The base of a window construction's frame: the profile it is made of.</summary>
    [Serializable]
    public abstract class FrameBase
    {
        /// <summary>The frame's profile (its width and depth).</summary>
        public Profile Profile { get; set; } = new Profile();
    }
}
