// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A profile (cross section) the construction's casements and frame are built of.</summary>
    [Serializable]
    public class Profile
    {
        public string Name { get; set; }

        /// <summary>The visible width of the profile.</summary>
        public double Width { get; set; }

        public double Depth { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
