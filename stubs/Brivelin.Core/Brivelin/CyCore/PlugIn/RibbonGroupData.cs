// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A ribbon group a plug-in fills with menu entries.</summary>
    public class RibbonGroupData
    {
        public RibbonGroupData(string groupId)
        {
            GroupId = groupId;
        }

        public string GroupId { get; private set; }

        public string GroupText { get; set; }

        public MenuEntryList MenuEntries { get; } = new MenuEntryList();
    }
}
