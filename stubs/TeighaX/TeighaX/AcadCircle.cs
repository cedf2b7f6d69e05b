// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A CIRCLE.</summary>
  public class AcadCircle : AcadEntity, IAcadCircle
  {
    protected double[] m_center = new double[3];
    protected double[] m_normal = { 0.0, 0.0, 1.0 };

    internal AcadCircle(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "CIRCLE"; }
    }

    public object Center
    {
      get { return m_center.Clone(); }
      set { m_center = DxfPoint.From(value); }
    }

    public double Radius { get; set; }

    public object Normal
    {
      get { return m_normal.Clone(); }
      set { m_normal = DxfPoint.From(value); }
    }

    internal override void WriteData(DxfTags tags)
    {
      tags.AddPoint(10, m_center);
      tags.Add(40, Radius);
      tags.AddPoint(210, m_normal);
    }

    /// <summary>
    /// Groups other than 40, the centre and 210 are dropped, so a circle's thickness (39) is lost,
    /// unlike the library's circle, which has a Thickness.
    /// </summary>
    internal override void ReadData(DxfTag tag)
    {
      if (tag.Code == 40)
        Radius = tag.Double;
      else if (!DxfPoint.Read(tag, 10, m_center))
        DxfPoint.Read(tag, 210, m_normal);
    }
  }
}
