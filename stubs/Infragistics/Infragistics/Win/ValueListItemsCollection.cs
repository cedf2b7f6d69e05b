// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
  /// <summary>The items of a value list; tells its owner control when it changes.</summary>
  public class ValueListItemsCollection : IEnumerable<ValueListItem>, IEnumerable
  {
    private readonly List<ValueListItem> items = new List<ValueListItem>();

    internal event EventHandler Changed;

    public int Count
    {
      get { return items.Count; }
    }

    public ValueListItem this[int index]
    {
      get { return items[index]; }
    }

    public ValueListItem Add(object dataValue)
    {
      return Add(new ValueListItem(dataValue));
    }

    public ValueListItem Add(object dataValue, string displayText)
    {
      return Add(new ValueListItem(dataValue, displayText));
    }

    public ValueListItem Add(ValueListItem item)
    {
      items.Add(item);
      OnChanged();
      return item;
    }

    public void AddRange(ValueListItem[] newItems)
    {
      items.AddRange(newItems);
      OnChanged();
    }

    public void Insert(int index, ValueListItem item)
    {
      items.Insert(index, item);
      OnChanged();
    }

    public void Remove(ValueListItem item)
    {
      items.Remove(item);
      OnChanged();
    }

    public void RemoveAt(int index)
    {
      items.RemoveAt(index);
      OnChanged();
    }

    public void Clear()
    {
      items.Clear();
      OnChanged();
    }

    public int IndexOf(ValueListItem item)
    {
      return items.IndexOf(item);
    }

    public IEnumerator<ValueListItem> GetEnumerator()
    {
      return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return items.GetEnumerator();
    }

    private void OnChanged()
    {
      if (Changed != null)
        Changed(this, EventArgs.Empty);
    }
  }
}
