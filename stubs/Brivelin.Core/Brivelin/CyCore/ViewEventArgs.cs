// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>A view event: the view and its document.</summary>
    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(IView view)
        {
            View = view;
        }

        public IView View { get; }

        public Document Document
        {
            get { return View != null ? View.Document : null; }
        }
    }
}
