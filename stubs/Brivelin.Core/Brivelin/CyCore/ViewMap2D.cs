// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The view map of a plan view.</summary>
    public class ViewMap2D : ViewMapGeo
    {
        public ViewMap2D(IView view, ViewMan2D viewMan) : base(view, viewMan, viewMan.PendingViewForm)
        {
        }
    }
}
