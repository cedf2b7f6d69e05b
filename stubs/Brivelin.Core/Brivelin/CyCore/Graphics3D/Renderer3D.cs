// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>The display state of a 3D view's renderer (drawing needs the CAD engine).</summary>
    public class Renderer3D
    {
        public Color BackgroundColor { get; set; } = Color.White;
        public Image BackgroundImage { get; set; }
        public BackgroundMode BackgroundMode { get; set; } = BackgroundMode.Gradient;
        public Color TopColor { get; set; } = Color.SkyBlue;
        public Color HighColor { get; set; } = Color.LightBlue;
        public Color LowColor { get; set; } = Color.Gainsboro;
        public Color BottomColor { get; set; } = Color.Gray;
        public DisplayMode DisplayMode { get; set; } = DisplayMode.FullFeatured;

        /// <summary>Draws the scene as the camera sees it into an image of the size (an offscreen renderer's; blank without OpenGL).</summary>
        public Image RenderToImage(Brivelin.CyVisu.Public.ISceneGraph scene, Brivelin.CyVisu.Public.ICameraNode camera, int width, int height)
        {
            return Brivelin.CyVisu.Public.SceneManager.CreateRenderer().RenderToImage(scene, camera, width, height);
        }

    }
}
