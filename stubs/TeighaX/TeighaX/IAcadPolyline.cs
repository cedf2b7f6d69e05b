// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A polyline of 3D vertices (Coordinates: x, y, z of each).</summary>
  public interface IAcadPolyline : IAcadEntity
  {
    object Coordinates { get; set; }

    bool Closed { get; set; }
  }
}
