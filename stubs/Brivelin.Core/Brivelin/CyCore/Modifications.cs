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
        onObjectAdd = 2048,
        TRANSLATION = 4096,
        PIVOT = 8192,
        VERTEX = 16384,
        INTERNAL = 32768,
        INTERNAL_GUID = 65536,
        FIXED = 131072,
        ModDelete = 262144,
        Select = 524288,
        EnabledVisibility = 1048576,
        Reference = 2097152,
        Protect = 4194304,
        eMove = 8388608,
        eRotate = 16777216,
        eMirror = 33554432,
        eReshape = 67108864,
        UPDATE_ALL = 134217728,
        Shear = 268435456,
        Scale = 536870912,
        ChangeXYZ = 1073741824,
        ChangeOrigin = int.MinValue,
        Deleted = ModDelete,
        Copied = Copy,
        Multi = CopyMultiple,
        Mirrored = Mirror,
        Size = eReshape,
        ALL_GEOMETRY_MODIFICATIONS = Move | Mirror | Rotate | eReshape,
        /// <summary>A change that reaches the object from outside (through what it refers to).</summary>
        External = Reference,
        /// <summary>Any change of the object's geometry.</summary>
        GeometryModified = ALL_GEOMETRY_MODIFICATIONS,
        /// <summary>The names the solar plug-in gives to changes above.</summary>
        Rotation = Rotate,
        InvertX = Mirror,
        InvertY = Mirror,
        Conversion = eReshape,
        CreationReference = Reference,
        TreeMutation = UPDATE_ALL,
        JobDataApplied = INTERNAL,
        /// <summary>Every modification.</summary>
        All = -1,
    }
}
