using Brivelin.CyGUI.Base;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// Properties dialog page of the roof construction extras; shows and edits the data set by
    /// SetDataReference.
    /// </summary>
    public class BarElePositionPage : CyUserDialogPage
    {
        public BarElePositionPage()
        {
            Text = "BarElePositionPage";
        }
    }
}
