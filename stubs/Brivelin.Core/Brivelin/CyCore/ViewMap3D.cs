// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>The view map of a 3D view: its panel and display settings (rendering needs the CAD engine).</summary>
    public class ViewMap3D : ViewMap
    {
        public ViewMap3D(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
        }

        public bool IsOrtho { get; set; }
        public bool InternalLightsOn { get; set; }
    }
}
