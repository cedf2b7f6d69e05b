using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
    /// <summary>
    /// Page of the roof properties dialog that shows the profile pair of one roof section (Index);
    /// -1 stands for the roof's default section.
    /// </summary>
    public class RoofProfilePairPage : CyUserDialogPage
    {
        private int index;

        public RoofProfilePairPage(int index)
        {
            this.index = index;
            Text = "RoofProfilePairPage";
        }

        /// <summary>
        /// Index of the roof section the page shows; -1 for the default section.
        /// </summary>
        public int Index
        {
            get { return index; }
        }
    }
}
