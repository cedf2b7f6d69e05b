// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>Why a view is updated.</summary>
    public enum ViewUpdateReason
    {
        ViewChange,
        Property,
        RefreshView,
        Normal,
        ToolActivation,
        ToolToggled,
        RubberBanding,
        Option,
        SettingChanged,
        PointTransfered,
        LeftMouse,
        DrawBackground,
        Update,
        UpdateOnly,
        CursorReplace,
        CursorDraw,
        CursorDrawOld,
        ViewEraseAll,
        ViewOpaqueAll,
        Geometry,
        Operation,
        MouseMove,
        FOIL_CONTENT,
        Adjust,
        Unknown,
        Erase,
        Repaint,
        RePaint = Repaint,
        EntireView,
        Entire2DView,
        Entire3DView,
        ClearOverlay,
        Cursor = CursorDraw,
        CursorRefresh,
        LowLevel,
        None,
        OnMouseMove = MouseMove,
        Other,
        SelectionChanged,
        TransferPointVisual,
        active,
        UpdateCursors,
        /// <summary>013's names: an ordinary update, and the one after a tool finished.</summary>
        Standard = Normal,
        Finished = Update,
    }

}
