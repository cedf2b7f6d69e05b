// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>How a 3D view draws the model.</summary>
    public enum DisplayMode
    {
        Wire,
        ModeWire = Wire,
        Inklined,
        ModeInklined = Inklined,
        FullFeatured,
        ModeFullFeatured = FullFeatured,
        GTex,
        ModeGTex = GTex,
        HiddenLine,
        ModeHiddenLine = HiddenLine,
    }
}
