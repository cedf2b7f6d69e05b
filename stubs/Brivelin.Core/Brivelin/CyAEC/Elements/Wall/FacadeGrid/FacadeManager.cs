// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
{
    /// <summary>Builds the elements (posts, transoms, panels) of facade walls.</summary>
    public static class FacadeManager
    {

    /// <summary>
    /// Builds the posts, transoms and panels of the document's facade walls from their grids (with
    /// <paramref name="rebuild"/> those built before anew). Laying out the grid elements is the
    /// construction engine's work; the stand-in builds none.
    /// </summary>
    public static void BuildFacadeElements(Brivelin.CyCore.Document document, bool rebuild)
    {
    }
    }
}
