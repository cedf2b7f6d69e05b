// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>Gives the view map that a view hands its input to (in place of its own).</summary>
    public delegate IViewMap ViewMapHookDelegate();
}
