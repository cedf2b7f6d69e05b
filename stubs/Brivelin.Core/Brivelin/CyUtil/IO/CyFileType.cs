// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
    /// <summary>The kinds of files the application reads and writes; two spellings of one kind are one value.</summary>
    public enum CyFileType
    {
        Cyc,
        Cy2DFoil = Cyc,
        Project,
        Template,
        Cyy,
        SymbolsFile = Cyy,
        eSymbol = Cyy,
        CyReport,
        CyReportTemplate,
        Cy3DLibrary,
        Visu3DObject,
        Objects,
        Textures,
        TEXTURE = Textures,
        Materials,
        Graphics2D,
        Format2D,
        Image,
        /// <summary>Solids built by the solid construction, saved to a file.</summary>
        CustomSolidConstruction,
    }
}
