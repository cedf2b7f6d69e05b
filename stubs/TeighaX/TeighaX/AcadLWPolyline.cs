// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>An LWPOLYLINE: 2D vertices.</summary>
  public class AcadLWPolyline : AcadEntity, IAcadLWPolyline
  {
    private readonly List<double> m_coords = new List<double>();

    internal AcadLWPolyline(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "LWPOLYLINE"; }
    }

    public object Coordinates
    {
      get { return m_coords.ToArray(); }
      set
      {
        m_coords.Clear();
        m_coords.AddRange((double[])value);
      }
    }

    public bool Closed { get; set; }

    internal override void WriteData(DxfTags tags)
    {
      tags.Add(90, m_coords.Count / 2);
      tags.Add(70, Closed ? 1 : 0);
      for (int i = 0; i + 1 < m_coords.Count; i += 2)
      {
        tags.Add(10, m_coords[i]);
        tags.Add(20, m_coords[i + 1]);
      }
    }

    /// <summary>
    /// Bulge (42) and width groups are skipped, so arc segments come back straight; TeighaX keeps
    /// them.
    /// </summary>
    internal override void ReadData(DxfTag tag)
    {
      if (tag.Code == 70)
        Closed = (tag.Int & 1) != 0;
      else if (tag.Code == 10 || tag.Code == 20)
        m_coords.Add(tag.Double);
    }
  }
}
