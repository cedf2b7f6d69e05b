// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>A page of the stair properties dialog; its controls belong to the stair engine's pages, which the stand-in has not.</summary>
    public class StairStructurePage : CyUserDialogPage
    {
        public StairStructurePage(bool fullCalcMode)
        {
            Text = GetType().Name;
        }
    }
}
