// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An MTEXT (the rotation in radians, degrees in the file).</summary>
  public class AcadMText : AcadEntity, IAcadMText
  {
    private double[] m_insertion = new double[3];

    internal AcadMText(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "MTEXT"; }
    }

    public string TextString { get; set; } = string.Empty;

    public object InsertionPoint
    {
      get { return m_insertion.Clone(); }
      set { m_insertion = DxfPoint.From(value); }
    }

    public double Height { get; set; } = 1.0;

    public double Width { get; set; }

    public double Rotation { get; set; }

    public AcAttachmentPoint AttachmentPoint { get; set; } = AcAttachmentPoint.acAttachmentPointTopLeft;

    internal override void WriteData(DxfTags tags)
    {
      tags.AddPoint(10, m_insertion);
      tags.Add(40, Height);
      tags.Add(41, Width);
      tags.Add(71, (int)AttachmentPoint);
      // Text longer than 250 characters goes in pieces of group 3, the rest in group 1.
      string text = TextString ?? string.Empty;
      for (; text.Length > 250; text = text.Substring(250))
        tags.Add(3, text.Substring(0, 250));
      tags.Add(1, text);
      tags.Add(50, ToDegrees(Rotation));
    }

    internal override void ReadData(DxfTag tag)
    {
      switch (tag.Code)
      {
        case 3: m_pieces += tag.Text; break;
        case 1: TextString = m_pieces + tag.Text; m_pieces = string.Empty; break;
        case 40: Height = tag.Double; break;
        case 41: Width = tag.Double; break;
        case 50: Rotation = ToRadians(tag.Double); break;
        case 71: AttachmentPoint = (AcAttachmentPoint)tag.Int; break;
        default: DxfPoint.Read(tag, 10, m_insertion); break;
      }
    }

    private string m_pieces = string.Empty;
  }
}
