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
  /// <summary>The entries of a list tool, by index or key.</summary>
  public class ListToolItemsCollection : KeyedCollection<ListToolItem>
  {
    private readonly ListTool owner;

    internal ListToolItemsCollection(ListTool owner)
    {
      this.owner = owner;
    }

    public ListToolItem Add(string key, string text)
    {
      return Insert(List.Count, key, text);
    }

    public ListToolItem Insert(int index, string key, string text)
    {
      if (Exists(key))
        throw new ArgumentException("An item with the key " + key + " already exists.");
      ListToolItem item = new ListToolItem(key, text);
      List.Insert(Math.Min(index, List.Count), item);
      owner.SyncAllInstances();
      return item;
    }

    public void Remove(ListToolItem item)
    {
      List.Remove(item);
      owner.SyncAllInstances();
    }

    public void RemoveAt(int index)
    {
      List.RemoveAt(index);
      owner.SyncAllInstances();
    }

    public void Clear()
    {
      List.Clear();
      owner.SyncAllInstances();
    }

    public new ListToolItemEnumerator GetEnumerator()
    {
      return new ListToolItemEnumerator(List.ToArray());
    }

    /// <summary>Steps through a snapshot of the entries.</summary>
    public class ListToolItemEnumerator : IEnumerator<ListToolItem>
    {
      private readonly ListToolItem[] items;
      private int index = -1;

      internal ListToolItemEnumerator(ListToolItem[] items)
      {
        this.items = items;
      }

      public ListToolItem Current
      {
        get { return items[index]; }
      }

      object IEnumerator.Current
      {
        get { return Current; }
      }

      public bool MoveNext()
      {
        return ++index < items.Length;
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
