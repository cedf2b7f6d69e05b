// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Brivelin.CyUtil;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// The core's scene services: creates scenes (the core's App.Scene.SceneGraph), nodes, materials,
	/// transform controls and renderers, holds the render lock and the renderers that scenes tell
	/// of their changes, and writes and reads nodes as files.
	/// </summary>
	public static class SceneManager
	{
		private static readonly object renderLock = new object();
		private static readonly List<IRenderer> renderers = new List<IRenderer>();
		private static IMaterial defaultMaterial, selectionMaterial, transparentMaterial, highlightMaterial, customMaterial;

		/// <summary>The renderers that every scene tells of added, removed and moved objects.</summary>
		public static IList<IRenderer> Renderers { get { return renderers; } }

		public static void GetRenderLock() { Monitor.Enter(renderLock); }

		public static void ReleaseRenderLock() { Monitor.Exit(renderLock); }

		public static ISceneGraph CreateSceneGraph() { return new App.Scene.SceneGraph(); }

		/// <summary>The application's scene graph, created at start-up.</summary>
		public static ISceneGraph SceneGraph { get; private set; }

		/// <summary>Prepares the scene at start-up: creates the application's scene graph.</summary>
		public static void StartupInitialize()
		{
			if (SceneGraph == null)
				SceneGraph = CreateSceneGraph();
		}

		public static ITransformControl CreateTransformControl() { return new App.Scene.NodeTransformControl(); }

		/// <summary>A new OpenGL renderer, registered with <see cref="Renderers"/> until disposed.</summary>
		public static SceneRendererBase CreateRenderer()
		{
			SceneRendererBase renderer = new OpenGlRendering.OpenGlSceneRenderer();
			renderers.Add(renderer);
			return renderer;
		}

		public static bool IsInitialized { get; private set; }

		/// <summary>A new geometry node with a base material of its own (callers colour an empty solid's node too).</summary>
		public static IGeometryNode CreateGeometryNode() { return new GeometryNode { Material = new Material() }; }

		public static IGroupNode CreateGroupNode() { return new GroupNode(); }

		public static ICameraNode CreateCameraNode() { return new CameraNode(); }

		public static IMaterial CreateBaseMaterial() { return new Material { Name = "Base" }; }

		public static IMaterial DefaultMaterial { get { return defaultMaterial ?? (defaultMaterial = new Material()); } }

		public static IMaterial SelectionMaterial
		{
			get { return selectionMaterial ?? (selectionMaterial = new Material { BaseColor = new Color4(1.0, 0.5, 0.0) }); }
		}

		public static IMaterial TransparentMaterial
		{
			get { return transparentMaterial ?? (transparentMaterial = new Material { Transparency = 0.7 }); }
		}

		public static IMaterial HighlightMaterial
		{
			get { return highlightMaterial ?? (highlightMaterial = new Material { BaseColor = new Color4(1.0, 1.0, 0.4) }); }
		}

		public static IMaterial CustomMaterial
		{
			get { return customMaterial ?? (customMaterial = new Material { BaseColor = new Color4(0.4, 0.6, 1.0) }); }
		}

		/// <summary>Releases what a node holds (nodes that hold nothing are left to the collector).</summary>
		public static void DisposeSceneNode(ISceneNode node)
		{
			IDisposable disposable = node as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		public static bool WriteSceneNode(ISceneNode node, string filename) { return Write(node, filename); }

		/// <summary>Writes several nodes into one file; reading it back gives a group of them.</summary>
		public static bool WriteSceneNode(ISceneNodeList nodes, string filename)
		{
			GroupNode group = new GroupNode();
			foreach (ISceneNode node in nodes)
				group.AddChild(node);
			bool written = Write(group, filename);
			// The nodes stay children of their own parents in the scene, not of the file's group.
			foreach (ISceneNode node in nodes)
				group.RemoveChild(node);
			return written;
		}

		private static bool Write(ISceneNode node, string filename)
		{
			try
			{
				using (FileStream stream = File.Create(filename))
					new BinaryFormatter().Serialize(stream, node);
				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(typeof(SceneManager), "WriteSceneNode", ex, LoggingType.Exception);
				return false;
			}
		}

		/// <summary>The image file as a texture; null when there is no such file.</summary>
		public static ITexture LoadTexture(string filename)
		{
			if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
				return null;
			using (Image image = Image.FromFile(filename))
				return new Texture(new Bitmap(image));
		}

		/// <summary>Reads a node written by <see cref="WriteSceneNode(ISceneNode, string)"/>; null when it cannot.</summary>
		public static ISceneNode LoadSceneNode(string filename)
		{
			try
			{
				using (FileStream stream = File.OpenRead(filename))
					return new BinaryFormatter().Deserialize(stream) as ISceneNode;
			}
			catch (Exception ex)
			{
				Logging.Log(typeof(SceneManager), "LoadSceneNode", ex, LoggingType.Exception);
				return null;
			}
		}
	}
}
