// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>Which view managers DisableAllViewMans switches off while the model changes.</summary>
    [Flags]
    public enum ViewManEnableToggleFlags
    {
        All = 0,
        ConstructibleOnly = 1,
        DisableViewManNotes = 2,
        DisableViewManCaptions = 4,
        UpdateViews = 8,
        SelectionMans = 16,
        PreviewModeOnly = 32,
        HiddenViewMan = 64,
        AllowInvalidateViews = 128,
        OthersInViewPorts = 256,
        NoElementDrawing = 512,
        Update = 256,
        UPDATE_UNDO = 512,
        OnlyCAD2DSwitching = 1024,
        eExcludeBarScaled = 2048,
        eExcludeView3D = 4096,
        OnlySecondEvent = 0x2000,
        Visu = 0x4000,
        TwoDim = 0x8000,
        Cursor = 0x10000,
        SPECIFIC_USER_CONTROLLED_CURSOR = 0x20000,
        UpdateOnly = 0x40000,
        enableCursor = 0x80000,
        ToggleSelectable = 0x100000,
        ToggledVisible = 0x200000,
        DOCUMENTVIEW = 0x400000,
        User3DView = 0x800000,
        EnableGeom = 0x1000000,
        Inform = 0x2000000,
        WithoutDocumentManagement = 0x4000000,
        Redrawing = 0x8000000
    }
}
