// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>The shape a filled 2D object's properties describe.</summary>
    public enum Filled2DType
    {
        Poly,
        Concave = Poly,
        Rect,
        Rectangle = Rect,
        Box,
        LShape,
        Circle,
        PropertiesCircle = Circle,
        Ellipse,
        PropertiesEllipse = Ellipse,
        Arc,
        PropertiesArc = Arc,
        Pie,
        PieWedge = Pie,
    }
}
