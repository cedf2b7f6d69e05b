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
  /// <summary>The groups of a ribbon tab, by index or key.</summary>
  public class RibbonGroupsCollection : KeyedCollection<RibbonGroup>
  {
    private readonly RibbonTab tab;

    internal RibbonGroupsCollection(RibbonTab tab)
    {
      this.tab = tab;
    }

    public RibbonGroup Add(string key)
    {
      return Add(key, null);
    }

    public RibbonGroup Add(string key, string caption)
    {
      RibbonGroup group = new RibbonGroup(key, caption);
      Add(group);
      return group;
    }

    public int Add(RibbonGroup group)
    {
      if (Exists(group.Key))
        throw new ArgumentException("A group with the key " + group.Key + " already exists.");
      group.tab = tab;
      List.Add(group);
      tab.Refresh();
      return List.Count - 1;
    }

    public void AddRange(RibbonGroup[] groups)
    {
      foreach (RibbonGroup group in groups)
        Add(group);
    }

    public void Remove(RibbonGroup group)
    {
      if (List.Remove(group))
        group.tab = null;
      tab.Refresh();
    }

    public void RemoveAt(int index)
    {
      Remove(List[index]);
    }
  }
}
