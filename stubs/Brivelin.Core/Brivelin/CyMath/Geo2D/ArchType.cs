// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath.Geo2D
{
    /// <summary>The form of an arch (an arched casement's top).</summary>
    public enum ArchType
    {
        /// <summary>A circular arch about one centre (014 calls it eCIRCULAR).</summary>
        Centered,
        eCIRCULAR = Centered,
        Pointed,
        ThreeCentered
    }
}
