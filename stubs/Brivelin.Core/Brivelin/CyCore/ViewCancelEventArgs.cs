// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A view is about to close; Cancel keeps it open.</summary>
    public class ViewCancelEventArgs : ViewEventArgs
    {
        public ViewCancelEventArgs(IView view) : base(view)
        {
        }

        public bool Cancel { get; set; }
    }
}
