// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>A place of the ribbon that holds tools on one strip (the quick access toolbar, the application menu).</summary>
  public abstract class RibbonToolArea : IToolsOwner
  {
    private readonly Ribbon ribbon;
    private readonly ToolsCollection tools;
    private readonly bool inMenu;
    internal ToolStrip strip;

    internal RibbonToolArea(Ribbon ribbon, bool inMenu)
    {
      this.ribbon = ribbon;
      this.inMenu = inMenu;
      tools = new ToolsCollection(this);
    }

    public ToolsCollection Tools
    {
      get { return tools; }
    }

    UltraToolbarsManager IToolsOwner.Manager
    {
      get { return ribbon.Manager; }
    }

    IEnumerable<KeyValuePair<ToolStrip, bool>> IToolsOwner.Strips
    {
      get
      {
        if (strip != null)
          yield return new KeyValuePair<ToolStrip, bool>(strip, inMenu);
      }
    }
  }
}
