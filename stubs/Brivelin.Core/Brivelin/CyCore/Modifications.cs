// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>The changes that the selected objects allow.</summary>
    [Flags]
    public enum Modifications
    {
        Unknown = 0,
        Move = 1,
        CopyMove = 2,
        CopyMultiple = 4,
        Mirror = 8,
        Rotate = 16,
        RotateViewPlane = 32,
        RotateXAxis = 64,
        RotateYAxis = 128,
        RotateZAxis = 256,
        Priority = 512,
        Copy = 1024,
    }
}
