// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A circle.</summary>
  public interface IAcadCircle : IAcadEntity
  {
    object Center { get; set; }

    double Radius { get; set; }

    object Normal { get; set; }
  }
}
