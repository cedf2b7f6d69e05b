// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC
{
    /// <summary>The categories of library objects that specialised placing tools handle.</summary>
    public enum AECCategoryType
    {
        AEC_GEOMETRY_MESH,
        AEC_CYM,
        AEC_LIB3D,
        AEC_DYNAWIND,
        RoofWindow,
        RoofPanel,
        WindowGeometry,
        DoorGeometry,
        WindowConstructionGeometry,
        Openings,
        /// <summary>Solids placed from files.</summary>
        Solids,
        Catalog3D, eOpSymbolsWindow, eOpSymbolsRoofWindow,
        /// <summary>Profile cross-sections (of mounting rails).</summary>
        AEC_CAT_PROFILE,
        AECFileType_ProfileModel = AEC_CAT_PROFILE,
        /// <summary>The flat-roof profiles of the solar plug-in.</summary>
        Plugin_Solarplant_FlatProfile,
        // 013's modules and roofs.
        Module, Roof
    }
}
