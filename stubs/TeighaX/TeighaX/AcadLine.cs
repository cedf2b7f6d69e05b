// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A LINE.</summary>
  public class AcadLine : AcadEntity, IAcadLine
  {
    private double[] m_start = new double[3];
    private double[] m_end = new double[3];

    internal AcadLine(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "LINE"; }
    }

    public object StartPoint
    {
      get { return m_start.Clone(); }
      set { m_start = DxfPoint.From(value); }
    }

    public object EndPoint
    {
      get { return m_end.Clone(); }
      set { m_end = DxfPoint.From(value); }
    }

    internal override void WriteData(DxfTags tags)
    {
      tags.AddPoint(10, m_start);
      tags.AddPoint(11, m_end);
    }

    /// <summary>
    /// Only the end points are read; the extrusion (210) and thickness (39) are dropped, while the
    /// library's line keeps them as Normal and Thickness.
    /// </summary>
    internal override void ReadData(DxfTag tag)
    {
      if (!DxfPoint.Read(tag, 10, m_start))
        DxfPoint.Read(tag, 11, m_end);
    }
  }
}
