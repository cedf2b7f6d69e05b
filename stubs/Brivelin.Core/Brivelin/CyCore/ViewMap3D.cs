// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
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

        /// <summary>The camera's frame (forward, right, up) and its scale: pixels per model unit at unit distance (perspective) or anywhere (orthographic).</summary>
        private double GetFrame(out Vector3 forward, out Vector3 right, out Vector3 up)
        {
            forward = (Target - Eye).Normalized();
            right = Vector3.CrossProduct(forward, Vector3.unitZ).Normalized();
            up = Vector3.CrossProduct(right, forward);
            double halfHeight = Math.Tan(Camera.FieldOfView / 2.0) * (IsOrtho ? Eye.GetDistanceTo(Target) : 1.0);
            return Math.Max(ViewControl.ClientRectangle.Height, 1) / 2.0 / halfHeight;
        }

        /// <summary>The pixel where the camera shows the model point (the view's centre on its target).</summary>
        public override Point WCtoDC(Vector3 worldPoint)
        {
            Vector3 forward, right, up;
            double scale = GetFrame(out forward, out right, out up);
            Vector3 d = worldPoint - Eye;
            double depth = IsOrtho ? 1.0 : d.DotProduct(forward);
            Rectangle client = ViewControl.ClientRectangle;
            return new Point((int)Math.Round(Math.Max(client.Width, 1) / 2.0 + d.DotProduct(right) / depth * scale),
                             (int)Math.Round(Math.Max(client.Height, 1) / 2.0 - d.DotProduct(up) / depth * scale));
        }

        /// <summary>The camera's ray through the pixel.</summary>
        public override Ray GetViewRay(Point dp1)
        {
            Vector3 forward, right, up;
            double scale = GetFrame(out forward, out right, out up);
            Rectangle client = ViewControl.ClientRectangle;
            Vector3 offset = right * ((dp1.X - Math.Max(client.Width, 1) / 2.0) / scale) + up * ((Math.Max(client.Height, 1) / 2.0 - dp1.Y) / scale);
            return IsOrtho ? new Ray(Eye + offset, forward) : new Ray(Eye, forward + offset);
        }

        /// <summary>The model point of a pixel: where the camera's ray meets the level of the active foil's story (the target's distance along it where it does not).</summary>
        public override Vector3 DCtoWC(Point devicePoint)
        {
            Ray ray = GetViewRay(devicePoint);
            double level = base.DCtoWC(devicePoint).z;
            double t = Math.Abs(ray.direction.z) < Util.Epsilon ? -1.0 : (level - ray.origin.z) / ray.direction.z;
            return ray.GetPoint(t > 0 ? t : Eye.GetDistanceTo(Target));
        }

        /// <summary>The element of the searched types on the active foil whose solids' bounds the pixel's ray meets, nearest to the eye, or null.</summary>
        public override object ObjectUnderCursor(Point pixel, ObjectDetectionArgs args)
        {
            Ray ray = GetViewRay(pixel);
            object nearest = null;
            double nearestDistance = double.MaxValue;
            foreach (IBaseObject candidate in ViewMan.Document.GetAllObjects(ActiveFoil))
            {
                var element = candidate as Brivelin.CyAEC.Elements.AECElement;
                Brivelin.CySolid.Collections.SolidCollList solids = element == null ? null : element.Solids;
                if (solids == null || solids.Count == 0 || args != null && args.IncludeTypes.Count > 0 && !args.IncludeTypes.Exists(t => t.IsInstanceOfType(element)))
                    continue;
                IBounds bounds = solids.GetBounds();
                double distance = Eye.GetDistanceTo(bounds.BoxMin.MidPoint(bounds.BoxMax));
                if (distance < nearestDistance && bounds.IntersectsRay(ray))
                {
                    nearest = element;
                    nearestDistance = distance;
                }
            }
            return nearest;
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
