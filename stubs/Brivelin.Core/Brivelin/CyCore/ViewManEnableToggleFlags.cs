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
        UpdateViewsOnEnable = UpdateViews,
        Solid = 65536,
        MAIN_VIEWMANS = 131072,
        SUB_VIEWMANS = 262144,
        Redraw = 8192,
        TOOL_EXECUTION_ACTIVE = 16384,
        CallRedraw = Redraw,
        ViewSpecific = 262144,
        OnlySecondEvent = 0x200000,
        Visu = 0x400000,
        TwoDim = 0x800000,
        Cursor = 0x1000000,
        SPECIFIC_USER_CONTROLLED_CURSOR = 0x2000000,
        UpdateOnly = 0x4000000,
        enableCursor = 0x8000000,
        ToggleSelectable = 0x10000000,
        ToggledVisible = 0x20000000,
        DOCUMENTVIEW = 0x40000000,
        User3DView = eExcludeView3D,
        EnableGeom = 32768,
        Inform = 65536,
        WithoutDocumentManagement = 131072,
        Redrawing = Redraw,
        /// <summary>Only the dispatching of changes to the views is switched off.</summary>
        PureDispatcherDisable = 262144,
        /// <summary>013's names: the graphic views, the editors, at once, not every view.</summary>
        Graphic = TwoDim, Editor = UpdateOnly, Immediate = Redraw, NotMultiView = ViewSpecific,

        Plan = TwoDim,
        PlanViewMans = TwoDim,
        Geometry = EnableGeom,
        All3dViewMans = Visu,
        Interactive = TOOL_EXECUTION_ACTIVE,
        Enable = UpdateViews,
        Detail = ViewSpecific,
        Snap = Pick,
        Repaint = Redraw,
    }
}
