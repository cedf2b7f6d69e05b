using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    /// <summary>
    /// Properties dialog page of the roof construction extras; shows and edits the data set by
    /// SetDataReference.
    /// </summary>
    public class RoofWindZonePage : CyUserDialogPage
    {
        public RoofWindZonePage()
        {
            Text = "RoofWindZonePage";
        }
    }
}
