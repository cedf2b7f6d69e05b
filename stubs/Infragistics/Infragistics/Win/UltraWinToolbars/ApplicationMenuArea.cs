// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>An area of the application menu: its tools are the items of the application menu button's drop-down.</summary>
  public class ApplicationMenuArea : RibbonToolArea
  {
    internal ApplicationMenuArea(Ribbon ribbon) : base(ribbon, true)
    {
    }
  }
}
