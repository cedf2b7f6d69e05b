// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>The appearances of a tool at one image size (plain data).</summary>
  public class ToolAppearances
  {
    private readonly SharedProps owner;
    private Appearance appearance = new Appearance();
    private Appearance appearanceOnToolbar = new Appearance();

    internal ToolAppearances(SharedProps owner)
    {
      this.owner = owner;
    }

    public Appearance Appearance
    {
      get { return appearance; }
      set { appearance = value ?? new Appearance(); owner.Changed(); }
    }

    public Appearance AppearanceOnToolbar
    {
      get { return appearanceOnToolbar; }
      set { appearanceOnToolbar = value ?? new Appearance(); owner.Changed(); }
    }
  }
}
