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
  /// <summary>The tools of the manager, a toolbar, a menu or a ribbon group, by index or key.</summary>
  public abstract class ToolsCollectionBase : IEnumerable
  {
    protected readonly List<ToolBase> List = new List<ToolBase>();

    public int Count
    {
      get { return List.Count; }
    }

    public ToolBase this[int index]
    {
      get { return List[index]; }
    }

    /// <summary>The tool of the key, or null when there is none (the callers test for null).</summary>
    public ToolBase this[string key]
    {
      get { return Find(key); }
    }

    public bool Exists(string key)
    {
      return Find(key) != null;
    }

    public ToolBase GetItem(int index)
    {
      return List[index];
    }

    public int IndexOf(string key)
    {
      for (int i = 0; i < List.Count; i++)
        if (string.Equals(List[i].Key, key, StringComparison.OrdinalIgnoreCase))
          return i;
      return -1;
    }

    public int IndexOf(ToolBase tool)
    {
      return List.IndexOf(tool);
    }

    public bool Contains(ToolBase tool)
    {
      return List.Contains(tool);
    }

    internal virtual ToolBase Find(string key)
    {
      int index = IndexOf(key);
      return index >= 0 ? List[index] : null;
    }

    public ToolEnumerator GetEnumerator()
    {
      return new ToolEnumerator(List.ToArray());
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
