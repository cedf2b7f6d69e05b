// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A line.</summary>
  public interface IAcadLine : IAcadEntity
  {
    object StartPoint { get; set; }

    object EndPoint { get; set; }
  }
}
