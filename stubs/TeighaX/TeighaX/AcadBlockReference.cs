// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An INSERT of a block (rotation in radians, degrees in the file).</summary>
  public class AcadBlockReference : AcadEntity, IAcadBlockReference
  {
    private double[] m_insertion = new double[3];

    internal AcadBlockReference(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "INSERT"; }
    }

    public string Name { get; internal set; } = string.Empty;

    public object InsertionPoint
    {
      get { return m_insertion.Clone(); }
      set { m_insertion = DxfPoint.From(value); }
    }

    public double XScaleFactor { get; set; } = 1.0;

    public double YScaleFactor { get; set; } = 1.0;

    public double ZScaleFactor { get; set; } = 1.0;

    public double Rotation { get; set; }

    internal override void WriteData(DxfTags tags)
    {
      tags.Add(2, Name);
      tags.AddPoint(10, m_insertion);
      tags.Add(41, XScaleFactor);
      tags.Add(42, YScaleFactor);
      tags.Add(43, ZScaleFactor);
      tags.Add(50, ToDegrees(Rotation));
    }

    internal override void ReadData(DxfTag tag)
    {
      switch (tag.Code)
      {
        case 2: Name = tag.Text; break;
        case 41: XScaleFactor = tag.Double; break;
        case 42: YScaleFactor = tag.Double; break;
        case 43: ZScaleFactor = tag.Double; break;
        case 50: Rotation = ToRadians(tag.Double); break;
        // Groups other than these and the insertion point's 10, 20 and 30 are dropped here, so an
        // insert's extrusion (210) is lost on reading, while the library's block reference keeps
        // it as its Normal.
        default: DxfPoint.Read(tag, 10, m_insertion); break;
      }
    }
  }
}
