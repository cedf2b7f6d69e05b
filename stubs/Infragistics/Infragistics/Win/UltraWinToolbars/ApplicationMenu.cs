// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>The ribbon's application menu: the menu of the button left of the quick access toolbar.</summary>
  public class ApplicationMenu
  {
    internal ApplicationMenu(Ribbon ribbon)
    {
      ToolAreaLeft = new ApplicationMenuArea(ribbon);
    }

    /// <summary>The tools of the menu.</summary>
    public ApplicationMenuArea ToolAreaLeft { get; }
  }
}
