// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>An entity: the common properties and groups; the kinds add their own.</summary>
  public abstract class AcadEntity : IAcadEntity
  {
    private AcadAcCmColor m_trueColor;

    internal AcadEntity(AcadDocument document)
    {
      Document = document;
      ObjectID = document.NextHandle();
    }

    internal AcadDocument Document { get; private set; }

    internal abstract string DxfName { get; }

    public string EntityName
    {
      get { return DxfName; }
    }

    public long ObjectID { get; private set; }

    public string Layer { get; set; } = "0";

    public string Linetype { get; set; } = "BYLAYER";

    public double LinetypeScale { get; set; } = 1.0;

    public AcLineWeight Lineweight { get; set; } = AcLineWeight.acLnWtByLayer;

    public ACAD_COLOR color { get; set; } = ACAD_COLOR.acByLayer;

    /// <summary>The true colour, else the colour of the index, else (by layer) the layer's colour.</summary>
    public IAcadAcCmColor TrueColor
    {
      get
      {
        if (m_trueColor != null)
          return m_trueColor;
        if (color == ACAD_COLOR.acByLayer)
        {
          AcadLayer layer = Document.Layers.Item(Layer);
          return AcadAcCmColor.FromIndex(layer != null ? (int)layer.color : 7, AcColorMethod.acColorMethodByLayer);
        }
        return AcadAcCmColor.FromIndex((int)color, AcColorMethod.acColorMethodByACI);
      }
      set
      {
        m_trueColor = value == null ? null : AcadAcCmColor.FromRGB((value.Red << 16) | (value.Green << 8) | value.Blue, AcColorMethod.acColorMethodByRGB);
      }
    }

    public bool Visible { get; set; } = true;

    internal void Write(DxfTags tags)
    {
      tags.Add(0, DxfName);
      tags.Add(5, ObjectID.ToString("X"));
      tags.Add(8, Layer);
      if (!string.Equals(Linetype, "BYLAYER", StringComparison.OrdinalIgnoreCase))
        tags.Add(6, Linetype);
      if (LinetypeScale != 1.0)
        tags.Add(48, LinetypeScale);
      if (!Visible)
        tags.Add(60, 1);
      tags.Add(62, (int)color);
      if (m_trueColor != null)
        tags.Add(420, m_trueColor.ToRGB());
      tags.Add(370, (int)Lineweight);
      WriteData(tags);
    }

    internal abstract void WriteData(DxfTags tags);

    /// <summary>Reads the groups of the entity's record (the first is its type).</summary>
    internal virtual void Read(IList<DxfTag> tags)
    {
      for (int i = 1; i < tags.Count; i++)
      {
        DxfTag tag = tags[i];
        switch (tag.Code)
        {
          case 8: Layer = tag.Text; break;
          case 6: Linetype = tag.Text; break;
          case 48: LinetypeScale = tag.Double; break;
          case 60: Visible = tag.Int == 0; break;
          case 62: color = (ACAD_COLOR)Math.Abs(tag.Int); break;
          case 420: m_trueColor = AcadAcCmColor.FromRGB(tag.Int, AcColorMethod.acColorMethodByRGB); break;
          case 370: Lineweight = (AcLineWeight)tag.Int; break;
          default: ReadData(tag); break;
        }
      }
    }

    /// <summary>Reads a tag of the entity's own kind; the base entity has none, so it passes over the tag.</summary>
    internal virtual void ReadData(DxfTag tag)
    {
    }

    internal static double ToDegrees(double radians)
    {
      return radians * 180.0 / Math.PI;
    }

    internal static double ToRadians(double degrees)
    {
      return degrees * Math.PI / 180.0;
    }
  }
}
