// Stand-in for the Infragistics WinForms controls (Infragistics.*), built over standard Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
  /// <summary>A list of keyed objects with lookup by index or key (keys compared without case).</summary>
  public class KeyedCollection<T> : IEnumerable<T>, IEnumerable where T : KeyedSubObjectBase
  {
    protected readonly List<T> List = new List<T>();

    public int Count
    {
      get { return List.Count; }
    }

    public T this[int index]
    {
      get { return List[index]; }
    }

    public T this[string key]
    {
      get
      {
        int index = IndexOf(key);
        if (index < 0)
          throw new KeyNotFoundException("Key not found: " + key);
        return List[index];
      }
    }

    public bool Exists(string key)
    {
      return IndexOf(key) >= 0;
    }

    public int IndexOf(string key)
    {
      for (int i = 0; i < List.Count; i++)
        if (string.Equals(List[i].Key, key, StringComparison.OrdinalIgnoreCase))
          return i;
      return -1;
    }

    public int IndexOf(T item)
    {
      return List.IndexOf(item);
    }

    public bool Contains(T item)
    {
      return List.Contains(item);
    }

    public IEnumerator<T> GetEnumerator()
    {
      return List.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return List.GetEnumerator();
    }
  }
}
