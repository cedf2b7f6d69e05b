using Brivelin.CyMath.Geo2D;

namespace FenviVan.MelvaTix.IxreTia {
    /// <summary>
    /// Profile of a sheet-metal cladding (trapezoidal, corrugated, standing seam): whether it is
    /// created, its height over the roof, the covered width of one sheet and its cross-section.
    /// </summary>
    public interface ISheetProfileData {
        bool Create { get; }
        double LedgeHeight { get; }
        double ElementWidth { get; }
        Poly2 CreateCrossSectionPoly( );
    }
}
