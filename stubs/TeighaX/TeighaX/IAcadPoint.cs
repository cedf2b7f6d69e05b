// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A point.</summary>
  public interface IAcadPoint : IAcadEntity
  {
    object Coordinates { get; set; }
  }
}
