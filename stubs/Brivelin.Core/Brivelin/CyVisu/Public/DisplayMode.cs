// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
    /// <summary>How a 3D view draws the model.</summary>
    public enum DisplayMode
    {
        Wire,
        ModeWire = Wire,
        Wireframe = Wire,
        Inklined,
        ModeInklined = Inklined,
        /// <summary>Lines over the shaded surfaces.</summary>
        WireFrameAndSmooth = Inklined,
        FullFeatured,
        ModeFullFeatured = FullFeatured,
        GTex,
        ModeGTex = GTex,
        HiddenLine,
        ModeHiddenLine = HiddenLine,
    }
}
