// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyUtil;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// The base of a 3D view's renderer (the core's is OpenGlRendering.OpenGlSceneRenderer): holds the
	/// view's GL context, the camera's view and projection matrices and the display settings. Where no
	/// GL context can be had, nothing is drawn, the log says so, and nothing throws.
	/// </summary>
	public abstract class SceneRendererBase : IRenderer, IDisposable
	{
		private GlxContext context;
		private Control view;
		private string contextError;
		private bool contextErrorLogged;
		private Matrix4 wc2Vrc = new Matrix4();
		private Matrix4 vrc2Npc = new Matrix4();
		private Color4 snapPointColor = new Color4(1.0, 0.8, 0.0);
		private Color4 snapPointHiliteColor = new Color4(1.0, 0.0, 0.0);

		protected SceneRendererBase()
		{
			BackgroundColor = Color.White;
			SnapPointRadius = 6;
			SelectionMethod = SelectionMode.Material;
			Textures = true;
			NormalMaps = true;
			Shadows = true;
			ShowSnapPoints = true;
		}

		public int Width { get; protected set; }
		public int Height { get; protected set; }
		public Color BackgroundColor { get; set; }
		public SelectionMode SelectionMethod { get; set; }
		public bool FlatShading { get; set; }
		public bool Textures { get; set; }
		public bool NormalMaps { get; set; }
		public bool Shadows { get; set; }
		public bool ShowVertexNormals { get; set; }
		public bool ShowFaceNormals { get; set; }
		public bool ShowSnapPoints { get; set; }
		public int SnapPointRadius { get; set; }
		public double SnapPointTransparency { get; set; }
		public Vector3 HilitedSnapPoint { get; set; }

		/// <summary>The color of the snap point discs; its alpha is <see cref="SnapPointTransparency"/>.</summary>
		public Color4 SnapPointColor
		{
			get { return new Color4(snapPointColor.r, snapPointColor.g, snapPointColor.b, SnapPointTransparency); }
			set { snapPointColor = new Color4(value); }
		}

		/// <summary>The color of the highlighted snap point; its alpha is <see cref="SnapPointTransparency"/>.</summary>
		public Color4 SnapPointHiliteColor
		{
			get { return new Color4(snapPointHiliteColor.r, snapPointHiliteColor.g, snapPointHiliteColor.b, SnapPointTransparency); }
			set { snapPointHiliteColor = new Color4(value); }
		}

		/// <summary>True once the view has a GL context to draw with.</summary>
		public bool HasContext { get { return context != null; } }

		/// <summary>Creates the GL context on the view's window; false (and logged) where none can be had.</summary>
		public bool AttachTo(Control control)
		{
			DestroyContext();
			view = control;
			context = GlxContext.ForWindow(control.Handle, out contextError);
			if (context == null)
				LogNoContext();
			return context != null;
		}

		/// <summary>Draws the scene into the attached view; false where there is no GL context.</summary>
		public bool Render(ISceneGraph scene, ICameraNode camera)
		{
			if (context == null || view == null || !context.MakeCurrent())
			{
				LogNoContext();
				return false;
			}
			SetupCamera(scene, camera, Math.Max(1, view.ClientSize.Width), Math.Max(1, view.ClientSize.Height));
			RenderScene(scene, camera);
			context.SwapBuffers();
			return true;
		}

		/// <summary>
		/// Draws the scene into an image of the given size (in the view's context, or in an offscreen
		/// one where the renderer has no view); a blank image where there is no GL context.
		/// </summary>
		public Bitmap RenderToImage(ISceneGraph scene, ICameraNode camera, int width, int height)
		{
			if (context == null)
				context = GlxContext.Offscreen(width, height, out contextError);
			if (context == null || !context.MakeCurrent())
			{
				LogNoContext();
				return new Bitmap(width, height);
			}
			SetupCamera(scene, camera, width, height);
			return RenderSceneToImage(scene, camera);
		}

		private void LogNoContext()
		{
			if (contextErrorLogged)
				return;
			contextErrorLogged = true;
			Logging.Log(this, "Render", "No GL context, the 3D view is not drawn: " + (contextError ?? "no view attached"), LoggingType.Warning);
		}

		/// <summary>The view matrix: world to view reference coordinates.</summary>
		protected Matrix4 GetWc2Vrc() { return wc2Vrc; }

		/// <summary>The projection: view reference to normalized projection coordinates.</summary>
		protected Matrix4 GetVrc2Npc() { return vrc2Npc; }

		/// <summary>Sets the size and the camera's matrices; near and far planes enclose the scene's bounds.</summary>
		private void SetupCamera(ISceneGraph scene, ICameraNode camera, int width, int height)
		{
			Width = width;
			Height = height;
			wc2Vrc = Matrix4.LookAt(camera.Position, camera.Target, camera.Up);
			double distance = camera.Position.GetDistanceTo(camera.Target);
			double near = 0.01, far = 1000.0;
			IBounds bounds = scene.WorldBounds;
			if (bounds.BoxMin.x <= bounds.BoxMax.x)
			{
				Vector3 center = bounds.BoxMin.MidPoint(bounds.BoxMax);
				double radius = bounds.BoxMin.GetDistanceTo(bounds.BoxMax) / 2.0 + 1e-3;
				double reach = camera.Position.GetDistanceTo(center);
				far = reach + radius;
				near = Math.Max(far / 1000.0, reach - radius);
			}
			double aspect = (double)width / height;
			if (camera.Ortho)
			{
				double h = 2.0 * distance * Math.Tan(camera.FieldOfView / 2.0);
				vrc2Npc = Matrix4.Orthographic(h * aspect, h, near, far);
			}
			else
				vrc2Npc = Matrix4.Perspective(camera.FieldOfView, aspect, near, far);
		}

		/// <summary>Draws the scene into the current frame buffer of <see cref="Width"/> by <see cref="Height"/>.</summary>
		protected abstract void RenderScene(ISceneGraph scene, ICameraNode camera);

		/// <summary>Draws the scene offscreen and reads it back.</summary>
		protected abstract Bitmap RenderSceneToImage(ISceneGraph scene, ICameraNode camera);

		public abstract void ObjectAddedToSceneGraph(IDisplayListList displayLists);

		public abstract void ObjectRemovedFromSceneGraph(IDisplayListList displayLists);

		public abstract void ObjectTransformed(ISceneNode node);

		/// <summary>Asks the view for a new frame.</summary>
		protected void InvalidateView()
		{
			if (view != null)
				view.Invalidate();
		}

		private void DestroyContext()
		{
			if (context != null)
				context.Dispose();
			context = null;
		}

		public virtual void Dispose()
		{
			SceneManager.Renderers.Remove(this);
			DestroyContext();
		}
	}
}
