// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
{
    /// <summary>Builds the elements (posts, transoms, panels) of facade walls.</summary>
    public static class FacadeManager
    {

    public static dynamic BuildFacadeElements(params object[] args)
    {
        return null;
    }
    }
}
