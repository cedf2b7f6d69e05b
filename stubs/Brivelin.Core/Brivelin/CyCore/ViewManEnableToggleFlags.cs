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
    }
}
