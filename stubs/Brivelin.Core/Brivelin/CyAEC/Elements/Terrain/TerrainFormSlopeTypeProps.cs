// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.Plugins;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>
    /// The slope's tools as the command framework asks for them. The tools are the terrain plug-in's; the core
    /// knows none of them, so it hands none.
    /// </summary>
    public class TerrainFormSlopeTypeProps
    {
        public ToolbarTool GetDefaultTool(Document doc, BFoil foil, string undoText)
        {
            return null;
        }

        public ToolbarTool GetToolRect(Document doc, BFoil foil, string undoText)
        {
            return null;
        }
    }
}
