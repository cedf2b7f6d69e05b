// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>A POLYLINE with its VERTEX records.</summary>
  public class AcadPolyline : AcadEntity, IAcadPolyline
  {
    internal readonly List<double[]> Vertices = new List<double[]>();

    internal AcadPolyline(AcadDocument document) : base(document)
    {
    }

    internal override string DxfName
    {
      get { return "POLYLINE"; }
    }

    public object Coordinates
    {
      get
      {
        double[] coords = new double[Vertices.Count * 3];
        for (int i = 0; i < Vertices.Count; i++)
          Array.Copy(Vertices[i], 0, coords, i * 3, 3);
        return coords;
      }
      set
      {
        double[] coords = (double[])value;
        Vertices.Clear();
        for (int i = 0; i + 2 < coords.Length; i += 3)
          Vertices.Add(new[] { coords[i], coords[i + 1], coords[i + 2] });
      }
    }

    public bool Closed { get; set; }

    internal override void WriteData(DxfTags tags)
    {
      tags.Add(66, 1);
      tags.AddPoint(10, new double[3]);
      tags.Add(70, Closed ? 9 : 8);
      foreach (double[] vertex in Vertices)
      {
        tags.Add(0, "VERTEX");
        tags.Add(5, Document.NextHandle().ToString("X"));
        tags.Add(8, Layer);
        tags.AddPoint(10, vertex);
        tags.Add(70, 32);
      }
      tags.Add(0, "SEQEND");
      tags.Add(5, Document.NextHandle().ToString("X"));
      tags.Add(8, Layer);
    }

    internal override void ReadData(DxfTag tag)
    {
      if (tag.Code == 70)
        Closed = (tag.Int & 1) != 0;
    }

    /// <summary>Reads a VERTEX record that follows the polyline.</summary>
    internal void ReadVertex(IList<DxfTag> tags)
    {
      // Only the position (group 10) is kept, and a vertex's bulge and widths are dropped, unlike
      // TeighaX.
      double[] vertex = new double[3];
      foreach (DxfTag tag in tags)
        DxfPoint.Read(tag, 10, vertex);
      Vertices.Add(vertex);
    }
  }
}
