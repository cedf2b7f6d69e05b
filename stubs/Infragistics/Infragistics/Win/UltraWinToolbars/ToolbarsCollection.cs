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
  /// <summary>The toolbars of the manager, by index or key.</summary>
  public class ToolbarsCollection : KeyedCollection<UltraToolbar>
  {
    private readonly UltraToolbarsManager manager;

    internal ToolbarsCollection(UltraToolbarsManager manager)
    {
      this.manager = manager;
    }

    public int Add(UltraToolbar toolbar)
    {
      if (Exists(toolbar.Key))
        throw new ArgumentException("A toolbar with the key " + toolbar.Key + " already exists.");
      toolbar.manager = manager;
      List.Add(toolbar);
      manager.ArrangeToolbars();
      return List.Count - 1;
    }

    public void AddRange(UltraToolbar[] toolbars)
    {
      foreach (UltraToolbar toolbar in toolbars)
      {
        toolbar.manager = manager;
        List.Add(toolbar);
      }
      manager.ArrangeToolbars();
    }

    public void Remove(UltraToolbar toolbar)
    {
      if (List.Remove(toolbar))
      {
        toolbar.DropStrip();
        toolbar.manager = null;
      }
      manager.ArrangeToolbars();
    }

    public new ToolbarEnumerator GetEnumerator()
    {
      return new ToolbarEnumerator(List.ToArray());
    }

    /// <summary>Steps through a snapshot of the toolbars.</summary>
    public class ToolbarEnumerator : IEnumerator<UltraToolbar>
    {
      private readonly UltraToolbar[] toolbars;
      private int index = -1;

      internal ToolbarEnumerator(UltraToolbar[] toolbars)
      {
        this.toolbars = toolbars;
      }

      public UltraToolbar Current
      {
        get { return toolbars[index]; }
      }

      object IEnumerator.Current
      {
        get { return Current; }
      }

      public bool MoveNext()
      {
        return ++index < toolbars.Length;
      }

      public void Reset()
      {
        index = -1;
      }

      public void Dispose()
      {
      }
    }
  }
}
