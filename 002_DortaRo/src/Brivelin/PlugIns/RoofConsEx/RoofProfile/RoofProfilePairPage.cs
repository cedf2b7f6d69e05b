using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
    /// <summary>
    /// Page of the roof properties dialog that shows the profile pair of one roof section (Index);
    /// -1 stands for the roof's default section.
    /// </summary>
    public class RoofProfilePairPage : CyUserDialogPage
    {
        public RoofProfilePairPage(int index)
        {
            Index = index;
            Text = "RoofProfilePairPage";
        }
    }
}
