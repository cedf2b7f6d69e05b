// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.V2D
{
    /// <summary>How a 2D object behaves in its view.</summary>
    [Flags]
    public enum V2DObjectBehaviorFlags
    {
        None = 0,
        Drawable = 1,
        Selectable = 2,
        AutoSnappable = 4,
        PropertiesAccessible = 8,
        ShowInPrintOutput = 16,
        ShowInPrintPreview = 32,
        ShowInExport = 64,
        ReferencePoints = 128,
        Movable = 256,
        Rotatable = 512,
        Visible = 1024,
        InView = 2048,
        QueryableDraws = 4096,
        PersistentDraws = 8192,
        HasPosition = 16384,
        ConstrainingPoint = 32768,
        HighlightOnSelect = 65536,
        TreeViewCanDelete = 131072,
        // Behaviours the parts name (024's beam areas, 002's bars, 013's solar areas); the stand-in's plan
        // views treat every object alike.
        Visualization = 262144,
        SAPTS = 524288,
        SAPATTRS = 1048576,
        Clippable = 2097152,
        Clipping = 4194304,
        OutlinePoints = 8388608,
        ReactToRedraw = 16777216,
        IsTransparent = 33554432,
        IsFillable = 67108864,
        Mutateable = 134217728,
        HasLines = 268435456,
        HasFillPattern = 536870912,
        HasFillPenetration = 1073741824,
        HasAttributs = unchecked((int)0x80000000),
        // Other spellings of the same behaviours.
        Select = Selectable,
        IsSelectable = Selectable,
        Snappable = AutoSnappable,
        Moveable = Movable,
        TRANSPARENT = IsTransparent,
        /// <summary>Every behaviour.</summary>
        eAll = -1,
    }
}
