// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>A page of the stair properties dialog; its controls belong to the stair engine's pages, which the stand-in has not.</summary>
    public class StairLandingPage : CyUserDialogPage
    {
        public StairLandingPage()
        {
            Text = GetType().Name;
        }
    }
}
