// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.PlugIn;

namespace Brivelin.CyPlugIn
{
    /// <summary>What a plug-in registers with: the main window (MDIParent) implements it.</summary>
    public interface IPlugInHost
    {
        void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey);

        void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList);

        void AddRibbonTabWithGroupsAndTools(RibbonTabData ribbonTabData);
    }
}
