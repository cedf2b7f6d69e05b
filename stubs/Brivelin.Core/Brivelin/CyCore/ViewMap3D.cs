// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>The view map of a 3D view: its panel and display settings (rendering needs the CAD engine).</summary>
    public class ViewMap3D : ViewMapGeo
    {
        public ViewMap3D(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
        }

        public ViewMap3D(IView view, ViewMan3D viewMan) : base(view, viewMan, viewMan.PendingViewForm)
        {
        }

        /// <summary>Fits the model area into the view; the stand-in's 3D views keep their camera.</summary>
        public void InitViewMap(Brivelin.CyMath.Vector3 wcMin, Brivelin.CyMath.Vector3 wcMax)
        {
        }

        /// <summary>The camera of the view; the stand-in's 3D views have none to give.</summary>
        public Graphics3D.BViewPoint ExtractViewPoint()
        {
            return null;
        }

        public void SetViewpoint(Graphics3D.BViewPoint viewPoint)
        {
        }

        /// <summary>Draws the view into the window; the stand-in's 3D views are drawn by the renderer, not here.</summary>
        public void OnPaint(Form viewForm, PaintEventArgs e)
        {
        }

        public bool IsOrtho { get; set; }
        public bool InternalLightsOn { get; set; }
    }
}
