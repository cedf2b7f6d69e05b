// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A colour given by method and RGB.</summary>
  public interface IAcadAcCmColor
  {
    AcColorMethod ColorMethod { get; set; }

    int Red { get; }

    int Green { get; }

    int Blue { get; }

    void SetRGB(int red, int green, int blue);
  }
}
