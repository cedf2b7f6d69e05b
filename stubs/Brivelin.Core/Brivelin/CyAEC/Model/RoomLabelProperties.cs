// Stand-in for the program's missing core framework.

using System;

namespace Brivelin.CyAEC.Model
{
    /// <summary>What a room label shows.</summary>
    [Serializable]
    public class RoomLabelProperties
    {
        /// <summary>The values the label shows.</summary>
        public RoomLabelFlags RoomLabels { get; set; }

        [Flags]
        public enum RoomLabelFlags
        {
            None = 0,
            AreaShort = 1,
            AreaLong = 2,
            Height = 4,
            CoolingLoad = 8,
            HeatingLoad = 16,
            AreaUnit = 32,
            PowerPerVolume = 64,
            PowerPerArea = 128,
            VolumeUnit = 256
        }
    }
}
