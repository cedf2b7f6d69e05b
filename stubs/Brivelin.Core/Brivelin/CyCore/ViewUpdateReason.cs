// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>Why a view is redrawn.</summary>
    public enum ViewUpdateReason
    {
        RefreshView,
    }
}
