// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDock
{
  /// <summary>The panes of a group, by index or key.</summary>
  public class DockablePanesCollection : KeyedCollection<DockablePaneBase>
  {
    private readonly DockableGroupPane owner;

    internal DockablePanesCollection(DockableGroupPane owner)
    {
      this.owner = owner;
    }

    public int Add(DockablePaneBase pane)
    {
      if (pane.Key != null && Exists(pane.Key))
        throw new ArgumentException("A pane with the key " + pane.Key + " already exists.");
      pane.parent = owner;
      List.Add(pane);
      owner.PanesChanged();
      return List.Count - 1;
    }

    public void AddRange(DockablePaneBase[] panes)
    {
      foreach (DockablePaneBase pane in panes)
        Add(pane);
    }

    public void Remove(DockablePaneBase pane)
    {
      if (List.Remove(pane))
      {
        pane.parent = null;
        DockableControlPane controlPane = pane as DockableControlPane;
        if (controlPane != null)
          controlPane.DropPage();
      }
      owner.PanesChanged();
    }

    public new IEnumerator GetEnumerator()
    {
      return List.ToArray().GetEnumerator();
    }
  }
}
