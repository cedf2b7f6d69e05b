// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>How a room's area counts: its boundary type, its room type and the factor its area counts with.</summary>
    [Serializable]
    public class RoomAreaProperties : BaseProperties
    {
        /// <summary>The boundary of a room after DIN 277: A enclosed, B roofed but not enclosed, C open.</summary>
        public enum BoundaryType
        {
            A,
            Boundaries = A,
            B,
            BoundariesExternal = B,
            C,
            NoBoundaries = C
        }

        public BoundaryType Bounds { get; set; }

        /// <summary>The room type: the name of its category in the AEC tables.</summary>
        public string AreaTypeEntry { get; set; } = AECManager.DefaultRoomType;

        public double ContributionFactor { get; set; } = 1.0;
    }
}
