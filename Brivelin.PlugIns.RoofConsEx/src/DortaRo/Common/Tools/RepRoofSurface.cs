using Brivelin.CyMath.Geo3D;

namespace DortaRo.Common.Tools
{
    /// <summary>
    /// A roof surface as the 3D tools buffer it: its polygon, tagged with the BaseRoofSurface.
    /// </summary>
    public class RepRoofSurface
    {
        public Poly3 roofSurface;

        /// <summary>
        /// Hatch lines drawn on the surface.
        /// </summary>
        public Brivelin.CyMath.Collections.Line3List hatchLines = new Brivelin.CyMath.Collections.Line3List();

        public RepRoofSurface(Poly3 roofSurface)
        {
            this.roofSurface = roofSurface;
        }
    }
}
