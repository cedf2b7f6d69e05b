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
  /// <summary>The tabs of the ribbon, by index or key.</summary>
  public class RibbonTabsCollection : KeyedCollection<RibbonTab>
  {
    private readonly Ribbon ribbon;

    internal RibbonTabsCollection(Ribbon ribbon)
    {
      this.ribbon = ribbon;
    }

    public RibbonTab Add(string key)
    {
      return Add(key, null);
    }

    public RibbonTab Add(string key, string caption)
    {
      RibbonTab tab = new RibbonTab(key, caption);
      Add(tab);
      return tab;
    }

    public int Add(RibbonTab tab)
    {
      Insert(List.Count, tab);
      return List.IndexOf(tab);
    }

    public void Insert(int index, RibbonTab tab)
    {
      if (Exists(tab.Key))
        throw new ArgumentException("A tab with the key " + tab.Key + " already exists.");
      tab.ribbon = ribbon;
      List.Insert(Math.Min(index, List.Count), tab);
      ribbon.Arrange();
    }

    public void AddRange(RibbonTab[] tabs)
    {
      foreach (RibbonTab tab in tabs)
        Add(tab);
    }

    public void Remove(RibbonTab tab)
    {
      if (List.Remove(tab))
      {
        tab.DropPage();
        tab.ribbon = null;
      }
      ribbon.Arrange();
    }

    public void RemoveAt(int index)
    {
      Remove(List[index]);
    }
  }
}
