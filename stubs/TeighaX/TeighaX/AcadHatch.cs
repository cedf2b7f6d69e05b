// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>A HATCH: its pattern and its boundary loops, each a chain of line edges.</summary>
  public class AcadHatch : AcadEntity, IAcadHatch
  {
    // Each loop: its path flag (1 outer, 0 inner) and its edges as start and end points.
    private readonly List<KeyValuePair<int, List<double[][]>>> m_loops = new List<KeyValuePair<int, List<double[][]>>>();

    internal AcadHatch(AcadDocument document, string patternName) : base(document)
    {
      PatternName = patternName ?? string.Empty;
    }

    internal override string DxfName
    {
      get { return "HATCH"; }
    }

    public string PatternName { get; private set; }

    public double PatternAngle { get; set; }

    public double PatternScale { get; set; } = 1.0;

    /// <summary>
    /// This stub always gives acHatchObject, while the ActiveX library reports the type the hatch
    /// was created with, which can be a gradient.
    /// </summary>
    public AcHatchObjectType HatchObjectType
    {
      get { return AcHatchObjectType.acHatchObject; }
    }

    public AcHatchStyle HatchStyle { get; set; } = AcHatchStyle.acHatchStyleNormal;

    public int NumberOfLoops
    {
      get { return m_loops.Count; }
    }

    public void AppendOuterLoop(object objectArray)
    {
      AppendLoop(1, objectArray);
    }

    public void AppendInnerLoop(object objectArray)
    {
      AppendLoop(0, objectArray);
    }

    /// <summary>Takes the edges of the given polylines (one or an array) as one loop.</summary>
    private void AppendLoop(int flag, object objectArray)
    {
      object[] objects = objectArray as object[] ?? new[] { objectArray };
      List<double[][]> edges = new List<double[][]>();
      foreach (object boundary in objects)
      {
        IAcadPolyline polyline = boundary as IAcadPolyline;
        if (polyline == null)
          throw new ArgumentException("A hatch loop is made of polylines here.", "objectArray");
        double[] coords = (double[])polyline.Coordinates;
        int count = coords.Length / 3;
        for (int i = 0; i + 1 < count; i++)
          edges.Add(new[] { Vertex(coords, i), Vertex(coords, i + 1) });
        if (polyline.Closed && count > 2 && (coords[0] != coords[(count - 1) * 3] || coords[1] != coords[(count - 1) * 3 + 1]))
          edges.Add(new[] { Vertex(coords, count - 1), Vertex(coords, 0) });
      }
      m_loops.Add(new KeyValuePair<int, List<double[][]>>(flag, edges));
    }

    private static double[] Vertex(double[] coords, int index)
    {
      return new[] { coords[index * 3], coords[index * 3 + 1], 0.0 };
    }

    internal override void WriteData(DxfTags tags)
    {
      tags.AddPoint(10, new double[3]);
      tags.AddPoint(210, new[] { 0.0, 0.0, 1.0 });
      tags.Add(2, PatternName);
      tags.Add(70, string.Equals(PatternName, "SOLID", StringComparison.OrdinalIgnoreCase) ? 1 : 0);
      tags.Add(71, 0);
      tags.Add(91, m_loops.Count);
      foreach (KeyValuePair<int, List<double[][]>> loop in m_loops)
      {
        tags.Add(92, loop.Key);
        tags.Add(93, loop.Value.Count);
        foreach (double[][] edge in loop.Value)
        {
          tags.Add(72, 1);
          tags.Add(10, edge[0][0]);
          tags.Add(20, edge[0][1]);
          tags.Add(11, edge[1][0]);
          tags.Add(21, edge[1][1]);
        }
        tags.Add(97, 0);
      }
      tags.Add(75, (int)HatchStyle);
      tags.Add(76, 1);
      tags.Add(52, ToDegrees(PatternAngle));
      tags.Add(41, PatternScale);
      tags.Add(98, 0);
    }

    /// <summary>Reads the record in order: the boundary groups only mean something after group 91.</summary>
    internal override void Read(IList<DxfTag> tags)
    {
      base.Read(tags);
      m_loops.Clear();
      List<double[][]> edges = null;
      for (int i = 0; i < tags.Count; i++)
      {
        DxfTag tag = tags[i];
        if (tag.Code == 92)
        {
          edges = new List<double[][]>();
          m_loops.Add(new KeyValuePair<int, List<double[][]>>(tag.Int, edges));
        }
        else if (tag.Code == 72 && edges != null && tag.Int == 1 && i + 4 < tags.Count)
        {
          edges.Add(new[] { new[] { tags[i + 1].Double, tags[i + 2].Double, 0.0 }, new[] { tags[i + 3].Double, tags[i + 4].Double, 0.0 } });
          i += 4;
        }
        else if (tag.Code == 97 || tag.Code == 75)
        {
          edges = null;
        }
      }
    }

    internal override void ReadData(DxfTag tag)
    {
      switch (tag.Code)
      {
        case 2: PatternName = tag.Text; break;
        case 41: PatternScale = tag.Double; break;
        case 52: PatternAngle = ToRadians(tag.Double); break;
        case 75: HatchStyle = (AcHatchStyle)tag.Int; break;
      }
    }
  }
}
