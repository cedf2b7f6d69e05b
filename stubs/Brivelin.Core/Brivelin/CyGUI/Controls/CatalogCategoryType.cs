// Stand-in for the program's missing core framework.

namespace Brivelin.CyGUI.Controls
{
    /// <summary>The catalogue categories a file selector shows.</summary>
    public enum CatalogCategoryType
    {
        Opening,
        AEC3D,
        /// <summary>Solar modules.</summary>
        SolarModule,
        PdModul = SolarModule,
        Modules = SolarModule,
        /// <summary>Roof panels.</summary>
        Roof

    }
}
