// Stand-in for the program's missing core framework.
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid
{
    /// <summary>The solid's scene node with the solid's own materials.</summary>
    public static class SolidExtensions
    {
        public static ISceneNode VisualizationObject(this Solid solid)
        {
            return solid.VisualizationObject(null);
        }
    }
}
