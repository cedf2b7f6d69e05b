using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// Base of the plug-in's dialog pages: a page of the core's properties dialog.
    /// </summary>
    public class QuantitiesDialogPage : CyUserDialogPage
    {
    }
}
