// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>What GetDrawingRect computes.</summary>
    [Flags]
    public enum GetDrawingRectFlags
    {
        None = 0,
        CalcOutline = 1
    }
}
