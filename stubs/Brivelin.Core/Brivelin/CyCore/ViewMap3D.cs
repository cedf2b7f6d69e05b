// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore
{
    /// <summary>
    /// The view map of a 3D view: its panel, camera (eye and target) and display settings. The panel
    /// shows the scene manager's scene through the core's renderer once it has a window; ray tracing
    /// and walkthroughs need the CAD engine's renderer and are not done.
    /// </summary>
    public class ViewMap3D : ViewMapGeo
    {
        public ViewMap3D(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
            ViewControl.HandleCreated += (sender, e) => AttachWorldViewToWindow();
            ViewControl.HandleDestroyed += (sender, e) => DetachWorldViewFromHandle();
            ViewControl.Paint += OnViewControlPaint;
        }

        /// <summary>The scene the view shows: the scene manager's scene.</summary>
        public ISceneGraph SceneGraph { get; } = SceneManager.SceneGraph ?? SceneManager.CreateSceneGraph();

        /// <summary>The renderer that draws into the panel while it has a window.</summary>
        public SceneRendererBase SceneRenderer { get; private set; }

        /// <summary>The camera at the view's eye and target.</summary>
        public ICameraNode Camera
        {
            get
            {
                ICameraNode camera = SceneManager.CreateCameraNode();
                camera.Position = Eye;
                camera.Target = Target;
                camera.Ortho = IsOrtho;
                return camera;
            }
        }

        public ViewMap3D(IView view, ViewMan3D viewMan) : base(view, viewMan, viewMan.PendingViewForm)
        {
        }

        /// <summary>Fits the model area into the view; the stand-in's 3D views keep their camera.</summary>
        public void InitViewMap(Brivelin.CyMath.Vector3 wcMin, Brivelin.CyMath.Vector3 wcMax)
        {
        }

        /// <summary>Draws the view into the window; the stand-in's 3D views are drawn by the renderer, not here.</summary>
        public void OnPaint(Form viewForm, PaintEventArgs e)
        {
        }

        public bool IsOrtho { get; set; }
        public bool InternalLightsOn { get; set; }

        private readonly System.Collections.Generic.List<Brivelin.CyVisu.Public.ISceneNode> visuObjects = new System.Collections.Generic.List<Brivelin.CyVisu.Public.ISceneNode>();

        /// <summary>The extra 3D objects shown in the view (a tool's cursor ...).</summary>
        public System.Collections.Generic.List<Brivelin.CyVisu.Public.ISceneNode> VisuObjects
        {
            get { return visuObjects; }
        }

        public void AddVisuObject(Brivelin.CyVisu.Public.ISceneNode node)
        {
            if (!visuObjects.Contains(node))
                visuObjects.Add(node);
        }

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

        /// <summary>The renderer draws into the panel's window (without a GL context it draws nothing and logs it).</summary>
        public void AttachWorldViewToWindow()
        {
            if (SceneRenderer == null)
            {
                SceneRenderer = SceneManager.CreateRenderer();
                // A new renderer is told of the objects the scene already holds.
                SceneRenderer.ObjectAddedToSceneGraph(SceneGraph.DrawableObjects);
            }
            SceneRenderer.AttachTo(ViewControl);
        }

        public void DetachWorldViewFromHandle()
        {
            if (SceneRenderer != null)
                SceneRenderer.Dispose();
            SceneRenderer = null;
        }

        private void OnViewControlPaint(object sender, PaintEventArgs e)
        {
            if (SceneRenderer == null)
                return;
            SceneRenderer.BackgroundColor = Renderer.BackgroundColor;
            SceneRenderer.Render(SceneGraph, Camera);
        }
    }
}
