// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>A table of named records (layers, line types, blocks), names compared ignoring case.</summary>
  public abstract class AcadTable<T> : IEnumerable where T : class
  {
    internal readonly List<T> Records = new List<T>();

    internal AcadTable(AcadDocument document)
    {
      Document = document;
    }

    internal AcadDocument Document { get; private set; }

    public int Count
    {
      get { return Records.Count; }
    }

    public T Item(string name)
    {
      return Records.Find(r => string.Equals(NameOf(r), name, StringComparison.OrdinalIgnoreCase));
    }

    internal abstract string NameOf(T record);

    public IEnumerator GetEnumerator()
    {
      return Records.GetEnumerator();
    }
  }
}
