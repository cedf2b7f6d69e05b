// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TeighaX
{
  /// <summary>Reads an ASCII DXF file into a document: layers, line types, blocks and the entities it knows.</summary>
  internal static class DxfReader
  {
    public static void Read(AcadDocument document, string fileName)
    {
      List<DxfTag> tags = ReadTags(fileName);
      string section = null;
      AcadBlock block = null;
      AcadPolyline polyline = null;
      for (int i = 0; i < tags.Count; )
      {
        // One record: a group 0 and the groups up to the next group 0.
        int end = i + 1;
        while (end < tags.Count && tags[end].Code != 0)
          end++;
        List<DxfTag> record = tags.GetRange(i, end - i);
        i = end;
        string kind = record[0].Code == 0 ? record[0].Text : null;
        if (kind == "SECTION")
        {
          section = Find(record, 2);
          continue;
        }
        if (kind == "ENDSEC" || kind == null)
          continue;
        if (section == "TABLES")
          ReadTableRecord(document, kind, record);
        else if (section == "BLOCKS" || section == "ENTITIES")
        {
          if (kind == "BLOCK")
          {
            double[] origin = new double[3];
            foreach (DxfTag tag in record)
              DxfPoint.Read(tag, 10, origin);
            block = document.Blocks.Add(origin, Find(record, 2));
          }
          else if (kind == "ENDBLK")
            block = null;
          else if (kind == "VERTEX" && polyline != null)
            polyline.ReadVertex(record);
          else if (kind == "SEQEND")
            polyline = null;
          else
          {
            AcadBlock owner = section == "ENTITIES" ? (Find(record, 67) == "1" ? document.Blocks.Item(AcadBlocks.PaperSpaceName) : document.ModelSpace) : block;
            AcadEntity entity = Create(document, kind);
            if (entity != null && owner != null)
            {
              entity.Read(record);
              owner.Add(entity);
              polyline = entity as AcadPolyline;
            }
          }
        }
      }
    }

    private static AcadEntity Create(AcadDocument document, string kind)
    {
      switch (kind)
      {
        case "LINE": return new AcadLine(document);
        case "POINT": return new AcadPoint(document);
        case "CIRCLE": return new AcadCircle(document);
        case "ARC": return new AcadArc(document);
        case "TEXT": return new AcadText(document);
        case "MTEXT": return new AcadMText(document);
        case "POLYLINE": return new AcadPolyline(document);
        case "LWPOLYLINE": return new AcadLWPolyline(document);
        case "HATCH": return new AcadHatch(document, null);
        case "INSERT": return new AcadBlockReference(document);
        // Any other kind, such as ELLIPSE or SPLINE, gives null, and its record is dropped,
        // whereas TeighaX loads such entities.
        default: return null;
      }
    }

    private static void ReadTableRecord(AcadDocument document, string kind, List<DxfTag> record)
    {
      string name = Find(record, 2);
      if (name == null)
        return;
      if (kind == "LAYER")
      {
        AcadLayer layer = document.Layers.Add(name);
        string color = Find(record, 62);
        // A negative color marks the layer off in DXF; Math.Abs keeps only the color, so the off
        // state is lost, unlike TeighaX. The layer's line type (group 6) is not read either.
        if (color != null)
          layer.color = (ACAD_COLOR)Math.Abs(int.Parse(color, CultureInfo.InvariantCulture));
      }
      else if (kind == "LTYPE" && document.Database.Linetypes.Item(name) == null)
      {
        AcadLineType lineType = document.Database.Linetypes.Add(name);
        List<double> dashes = new List<double>();
        foreach (DxfTag tag in record)
        {
          if (tag.Code == 3) lineType.Description = tag.Text;
          else if (tag.Code == 40) lineType.PatternLength = tag.Double;
          else if (tag.Code == 49) dashes.Add(tag.Double);
        }
        lineType.NumDashes = dashes.Count;
        for (int i = 0; i < dashes.Count; i++)
          lineType.set_DashLengthAt(i, dashes[i]);
      }
    }

    private static string Find(List<DxfTag> record, int code)
    {
      DxfTag found = record.Find(t => t.Code == code);
      return found.Value == null ? null : found.Text;
    }

    /// <summary>The groups of the file; binary DXF and DWG files throw.</summary>
    private static List<DxfTag> ReadTags(string fileName)
    {
      string[] lines = File.ReadAllLines(fileName, Encoding.Default);
      if (lines.Length > 0 && (lines[0].StartsWith("AutoCAD Binary DXF") || lines[0].StartsWith("AC10")))
        throw new COMException("Only ASCII DXF files are read: " + fileName);
      List<DxfTag> tags = new List<DxfTag>();
      for (int i = 0; i + 1 < lines.Length; i += 2)
      {
        int code;
        if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
          throw new COMException("Not a DXF file: " + fileName);
        tags.Add(new DxfTag(code, code == 0 || code == 2 ? lines[i + 1].Trim() : lines[i + 1]));
      }
      return tags;
    }
  }
}
