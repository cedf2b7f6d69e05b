// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A POINT.</summary>
  public class AcadPoint : AcadEntity, IAcadPoint
  {
    private double[] m_point = new double[3];

    internal AcadPoint(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "POINT"; }
    }

    public object Coordinates
    {
      get { return m_point.Clone(); }
      set { m_point = DxfPoint.From(value); }
    }

    internal override void WriteData(DxfTags tags)
    {
      tags.AddPoint(10, m_point);
    }

    internal override void ReadData(DxfTag tag)
    {
      DxfPoint.Read(tag, 10, m_point);
    }
  }
}
