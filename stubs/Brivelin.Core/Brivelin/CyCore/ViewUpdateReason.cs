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
    }
}
