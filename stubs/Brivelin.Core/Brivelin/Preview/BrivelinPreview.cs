// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyVisu.Public;

namespace Brivelin.Preview
{
	/// <summary>
	/// A small 3D preview of a scene. The stand-in holds the scene (the core's scene graph) and the
	/// object shown; drawing it would need the renderer, so Redraw only repaints the panel.
	/// </summary>
	public class BrivelinPreview : UserControl
	{
		private readonly ISceneGraph scene = SceneManager.CreateSceneGraph();

		public ISceneGraph Scene
		{
			get { return scene; }
		}

		/// <summary>The object shown in the preview.</summary>
		public ISceneNode CurrentObject { get; set; }

		public void Redraw()
		{
			Invalidate();
		}
	}
}
