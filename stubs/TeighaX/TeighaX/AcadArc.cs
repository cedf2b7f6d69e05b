// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An ARC: a circle's part from the start to the end angle (degrees in the file).</summary>
  public class AcadArc : AcadCircle, IAcadArc
  {
    internal AcadArc(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "ARC"; }
    }

    public double StartAngle { get; set; }

    public double EndAngle { get; set; }

    public object StartPoint
    {
      get { return PointAt(StartAngle); }
    }

    public object EndPoint
    {
      get { return PointAt(EndAngle); }
    }

    private double[] PointAt(double angle)
    {
      return new[] { m_center[0] + Radius * Math.Cos(angle), m_center[1] + Radius * Math.Sin(angle), m_center[2] };
    }

    internal override void WriteData(DxfTags tags)
    {
      base.WriteData(tags);
      tags.Add(50, ToDegrees(StartAngle));
      tags.Add(51, ToDegrees(EndAngle));
    }

    internal override void ReadData(DxfTag tag)
    {
      if (tag.Code == 50)
        StartAngle = ToRadians(tag.Double);
      else if (tag.Code == 51)
        EndAngle = ToRadians(tag.Double);
      else
        base.ReadData(tag);
    }
  }
}
