// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Tools that a plug-in adds to one of the application's toolbars.</summary>
    public class ToolbarToolsData
    {
        public ToolbarToolsData(ApplicationToolbars applicationToolbar)
        {
            ApplicationToolbar = applicationToolbar;
        }

        public ApplicationToolbars ApplicationToolbar { get; }
        public ToolsDataList ToolbarTools { get; set; } = new ToolsDataList();

        public ImageList ToolbarToolsImageList { get; set; }
        /// <summary>The plug-in the toolbar's tools belong to.</summary>
        public Brivelin.CyPlugIn.IPlugIn ParentPlugIn { get; set; }
    }
}
