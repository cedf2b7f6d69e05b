namespace Brivelin.PlugIns.SolarPlants
{
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;

    /// <summary>
    /// Creates the polygon of an area that is drawn.
    /// </summary>
    public interface IPolyAreaTool
    {
        /// <summary>
        /// Builds the polygon of the drawn area up to the given point.
        /// </summary>
        Poly3 CreatePolygon(Vector3 point);
    }
}
