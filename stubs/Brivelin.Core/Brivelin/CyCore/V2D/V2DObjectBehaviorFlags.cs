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
        HighlightOnSelect = 2048,
        TreeViewCanDelete = 4096
    }
}
