// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>A view map of the model's geometry. A static foil keeps the view on its own foil.</summary>
    public class ViewMapGeo : ViewMap, IViewMapGeo
    {
        public ViewMapGeo(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
        }

        public bool StaticFoil { get; set; }

        /// <summary>Shows the model a quarter larger.</summary>
        public void ZoomIn()
        {
            PixelsPerUnit *= 1.25;
            UpdateView();
        }

        /// <summary>Shows the model a quarter smaller.</summary>
        public void ZoomOut()
        {
            PixelsPerUnit /= 1.25;
            UpdateView();
        }

        /// <summary>The window was resized.</summary>
        public virtual void OnSizeChanged(object sender, System.EventArgs e)
        {
            UpdateView();
        }

        /// <summary>Fits the model into the view: the origin goes back to its start.</summary>
        public void ZoomAll()
        {
            Origin = new System.Drawing.Point(20, 300);
            UpdateView();
        }
    }
}
