// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>How lengths are shown.</summary>
    [Flags]
    public enum UnitFlags
    {
        None = 0,
        CenturyMetre = 1
    }
}
