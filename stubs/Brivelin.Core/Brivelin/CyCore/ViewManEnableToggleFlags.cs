// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>Which view managers DisableAllViewMans switches off while the model changes.</summary>
    [Flags]
    public enum ViewManEnableToggleFlags
    {
        All = 0,
        ALL = All,
        ConstructibleOnly = 1,
        DisableViewManNotes = 2,
        DisableViewManCaptions = 4,
        UpdateViews = 8,
        SelectionMans = 16,
        Pick = 1048576,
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
        Redraw = 8192,
        TOOL_EXECUTION_ACTIVE = 16384,
        CallRedraw = Redraw,
        ViewSpecific = 32768,
    }
}
