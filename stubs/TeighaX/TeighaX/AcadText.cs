// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A TEXT: one line, placed by its alignment (groups 72 and 73).</summary>
  public class AcadText : AcadEntity, IAcadText
  {
    private double[] m_insertion = new double[3];
    private double[] m_alignment;
    private int m_horizontal;
    private int m_vertical;

    internal AcadText(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "TEXT"; }
    }

    public string TextString { get; set; } = string.Empty;

    public object InsertionPoint
    {
      get { return m_insertion.Clone(); }
      set { m_insertion = DxfPoint.From(value); }
    }

    /// <summary>The alignment point; the insertion point where the file gives none.</summary>
    public object TextAlignmentPoint
    {
      get { return (m_alignment ?? m_insertion).Clone(); }
      set { m_alignment = DxfPoint.From(value); }
    }

    public double Height { get; set; } = 1.0;

    /// <summary>
    /// Unlike the library, where text rotation is in radians, this stub passes the value to and
    /// from group 50 unconverted, so here it holds the file's degrees.
    /// </summary>
    public double Rotation { get; set; }

    public double ScaleFactor { get; set; } = 1.0;

    public AcAlignment Alignment
    {
      get
      {
        switch (m_vertical)
        {
          case 1: return AcAlignment.acAlignmentBottomLeft + Math.Min(m_horizontal, 2);
          case 2: return AcAlignment.acAlignmentMiddleLeft + Math.Min(m_horizontal, 2);
          case 3: return AcAlignment.acAlignmentTopLeft + Math.Min(m_horizontal, 2);
          default: return (AcAlignment)Math.Min(m_horizontal, 5);
        }
      }
      set
      {
        int index = (int)value;
        if (index <= 5)
        {
          m_horizontal = index;
          m_vertical = 0;
        }
        else
        {
          m_horizontal = (index - 6) % 3;
          m_vertical = 3 - (index - 6) / 3;
        }
      }
    }

    internal override void WriteData(DxfTags tags)
    {
      tags.AddPoint(10, m_insertion);
      tags.Add(40, Height);
      tags.Add(1, TextString);
      tags.Add(50, Rotation);
      tags.Add(41, ScaleFactor);
      tags.Add(72, m_horizontal);
      if (m_alignment != null)
        tags.AddPoint(11, m_alignment);
      tags.Add(73, m_vertical);
    }

    internal override void ReadData(DxfTag tag)
    {
      switch (tag.Code)
      {
        case 1: TextString = tag.Text; break;
        case 40: Height = tag.Double; break;
        case 41: ScaleFactor = tag.Double; break;
        case 50: Rotation = tag.Double; break;
        case 72: m_horizontal = tag.Int; break;
        case 73: m_vertical = tag.Int; break;
        default:
          if (!DxfPoint.Read(tag, 10, m_insertion) && (tag.Code == 11 || tag.Code == 21 || tag.Code == 31))
            DxfPoint.Read(tag, 11, m_alignment = m_alignment ?? new double[3]);
          break;
      }
    }
  }
}
