// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace TeighaX
{
  /// <summary>Writes a document as an ASCII DXF file: header, line types, layers, blocks, entities.</summary>
  internal static class DxfWriter
  {
    public static void Write(AcadDocument document, string fileName, AcSaveAsType type)
    {
      DxfTags tags = new DxfTags();
      Section(tags, "HEADER");
      tags.Add(9, "$ACADVER");
      // Every save type is written as ASCII DXF; DWG types fall to the last version string,
      // whereas TeighaX writes DWG for them.
      tags.Add(1, Version(type));
      tags.Add(0, "ENDSEC");

      Section(tags, "TABLES");
      Table(tags, "LTYPE", document.Database.Linetypes.Count);
      foreach (AcadLineType lineType in document.Database.Linetypes)
      {
        tags.Add(0, "LTYPE");
        tags.Add(2, lineType.Name);
        tags.Add(70, 0);
        tags.Add(3, lineType.Description);
        tags.Add(72, 65);
        tags.Add(73, lineType.NumDashes);
        tags.Add(40, lineType.PatternLength);
        for (int i = 0; i < lineType.NumDashes; i++)
          tags.Add(49, lineType.get_DashLengthAt(i));
      }
      tags.Add(0, "ENDTAB");
      Table(tags, "LAYER", document.Layers.Count);
      foreach (AcadLayer layer in document.Layers)
      {
        tags.Add(0, "LAYER");
        tags.Add(2, layer.Name);
        tags.Add(70, 0);
        tags.Add(62, (int)layer.color);
        // Every layer gets CONTINUOUS, while TeighaX writes the layer's own line type.
        tags.Add(6, "CONTINUOUS");
      }
      tags.Add(0, "ENDTAB");
      tags.Add(0, "ENDSEC");

      Section(tags, "BLOCKS");
      foreach (AcadBlock block in document.Blocks)
      {
        tags.Add(0, "BLOCK");
        tags.Add(8, "0");
        tags.Add(2, block.Name);
        tags.Add(70, 0);
        tags.AddPoint(10, (double[])block.Origin);
        tags.Add(3, block.Name);
        if (!block.IsLayout)
          foreach (AcadEntity entity in block.Entities)
            entity.Write(tags);
        tags.Add(0, "ENDBLK");
        tags.Add(8, "0");
      }
      tags.Add(0, "ENDSEC");

      Section(tags, "ENTITIES");
      // Only model space goes here, and layout blocks get no entities above, so paper space
      // entities are not saved, unlike TeighaX.
      foreach (AcadEntity entity in document.ModelSpace.Entities)
        entity.Write(tags);
      tags.Add(0, "ENDSEC");
      tags.Add(0, "EOF");

      using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.Default))
      {
        writer.NewLine = "\r\n";
        foreach (DxfTag tag in tags)
        {
          writer.WriteLine(tag.Code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
          writer.WriteLine(tag.Text);
        }
      }
    }

    private static void Section(DxfTags tags, string name)
    {
      tags.Add(0, "SECTION");
      tags.Add(2, name);
    }

    private static void Table(DxfTags tags, string name, int count)
    {
      tags.Add(0, "TABLE");
      tags.Add(2, name);
      tags.Add(70, count);
    }

    private static string Version(AcSaveAsType type)
    {
      switch (type)
      {
        case AcSaveAsType.acR09_dxf: return "AC1004";
        case AcSaveAsType.acR10_dxf: return "AC1006";
        case AcSaveAsType.acR12_dxf: return "AC1009";
        case AcSaveAsType.acR13_dxf: return "AC1012";
        case AcSaveAsType.acR14_dxf: return "AC1014";
        case AcSaveAsType.ac2000_dxf: return "AC1015";
        case AcSaveAsType.ac2004_dxf: return "AC1018";
        case AcSaveAsType.ac2007_dxf: return "AC1021";
        case AcSaveAsType.ac2010_dxf: return "AC1024";
        case AcSaveAsType.ac2013_dxf: return "AC1027";
        default: return "AC1032";
      }
    }
  }
}
