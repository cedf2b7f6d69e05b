// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A ribbon tab with its groups; the images of all its entries are in ToolsImageList.</summary>
    public class RibbonTabData
    {
        public RibbonTabData(string ribbonId, ImageList toolsImageList)
        {
            RibbonId = ribbonId;
            ToolsImageList = toolsImageList;
        }

        public string RibbonId { get; private set; }

        public string RibbonText { get; set; }

        public ImageList ToolsImageList { get; private set; }

        public List<RibbonGroupData> Groups { get; } = new List<RibbonGroupData>();
    }
}
