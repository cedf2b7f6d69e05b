// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore
{
    /// <summary>The display units: the first for lengths, the second for dimensions.</summary>
    public class UnitSettings
    {
        public Unit[] Units { get; } = { new Unit("m", 1.0, 3), new Unit("cm", 0.01, 1) };

        /// <summary>How the settings show lengths.</summary>
        public UnitFlags Flags { get; set; }
    }
}
