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

		// The view settings of the preview (kept for the renderer, which the stand-in does not have).
		public bool AllowBrivelinTransfer { get; set; }
		public System.Drawing.Color BackgroundBottomColor { get; set; }
		public System.Drawing.Color BackgroundColor { get; set; }
		public System.Drawing.Color BackgroundHighColor { get; set; }
		public System.Drawing.Color BackgroundLowColor { get; set; }
		public BackgroundMode BackgroundMode { get; set; }
		public System.Drawing.Color BackgroundTopColor { get; set; }
		public string BackpicURL { get; set; }
		public DisplayMode DisplayMode { get; set; }
		public bool DrawSnapGhost { get; set; }
		public System.Drawing.Color FixedLineColor { get; set; }
		public bool FixedLines { get; set; }
		public bool InternalLightsOn { get; set; }
		public string MaterialBasePath { get; set; }
		public double MeasurementFactor { get; set; }
		public string MeasurementLabel { get; set; }
		public bool MeasurementsVisible { get; set; }
		public bool MenuEnabled { get; set; }
		public string ObjectBasePath { get; set; }
		public bool ObjectsLightsOn { get; set; }
		public string ObjectURL { get; set; }
		public bool Ortho { get; set; }
		public bool PhiPsiLocked { get; set; }
		public double PickRadius { get; set; }
		public AntialiasMode RayAntialias { get; set; }
		public bool ShowFaceNormals { get; set; }
		public bool ShowVertexNormals { get; set; }
		public bool SnapEditing { get; set; }
		public bool SnapEnabled { get; set; }
		public System.Drawing.Color SnapPointColor { get; set; }
		public System.Drawing.Color SnapPointHighlightColor { get; set; }
		public int SnapPointRadius { get; set; }
		public bool SnapPointsVisible { get; set; }
		public double SnapPointTransparency { get; set; }
		public double SnapRadius { get; set; }
		public SnapFlags SnapsOn { get; set; }
		public string TextureBasePath { get; set; }
		public bool UIEnabled { get; set; }
		public bool ViewLocked { get; set; }
		public double Zoom { get; set; }

		/// <summary>Fits the view to the whole scene; the stand-in only repaints the panel.</summary>
		public void ShowAll()
		{
			Invalidate();
		}

		public void Redraw()
		{
			Invalidate();
		}
	}
}
