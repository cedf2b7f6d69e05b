// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>
    /// The view map of a 3D view: its panel, camera (eye and target) and display settings. Rendering,
    /// ray tracing and walkthroughs need the CAD engine's renderer and are not done.
    /// </summary>
    public class ViewMap3D : ViewMapGeo
    {
        public ViewMap3D(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
        }

        public bool IsOrtho { get; set; }
        public bool InternalLightsOn { get; set; }
        public Renderer3D Renderer { get; } = new Renderer3D();
        public Vector3 Eye { get; set; } = new Vector3(-10, -10, 8);
        public Vector3 Target { get; set; } = new Vector3(0, 0, 0);

        public DisplayMode DisplayMode
        {
            get { return Renderer.DisplayMode; }
            set { Renderer.DisplayMode = value; UpdateView(); }
        }

        public BackgroundMode BackgroundMode
        {
            get { return Renderer.BackgroundMode; }
            set { Renderer.BackgroundMode = value; UpdateView(); }
        }

        /// <summary>The current camera as a viewpoint object.</summary>
        public BViewPoint ExtractViewPoint()
        {
            return new BViewPoint(ViewMan.Document, new Vector3(Eye), new Vector3(Target), IsOrtho);
        }

        public void SetViewpoint(BViewPoint viewPoint)
        {
            Eye = new Vector3(viewPoint.Eye);
            Target = new Vector3(viewPoint.Target);
            IsOrtho = viewPoint.IsOrtho;
            UpdateView();
        }

        /// <summary>Ray tracing needs the CAD engine's renderer; nothing is rendered.</summary>
        public void Raytrace()
        {
        }

        /// <summary>A walkthrough needs the CAD engine's renderer; nothing is started.</summary>
        public void Walkthrough()
        {
        }

        /// <summary>The renderer draws into the panel's window; the stand-in has no renderer to attach.</summary>
        public void AttachWorldViewToWindow()
        {
        }

        public void DetachWorldViewFromHandle()
        {
        }
    }
}
