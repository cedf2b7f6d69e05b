// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>The small toolbar above the ribbon's tabs.</summary>
  public class QuickAccessToolbar : RibbonToolArea
  {
    internal QuickAccessToolbar(Ribbon ribbon) : base(ribbon, false)
    {
    }

    public bool Visible { get; set; } = true;
  }
}
