// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A lightweight polyline of 2D vertices (Coordinates: x, y of each).</summary>
  public interface IAcadLWPolyline : IAcadEntity
  {
    object Coordinates { get; set; }

    bool Closed { get; set; }
  }
}
