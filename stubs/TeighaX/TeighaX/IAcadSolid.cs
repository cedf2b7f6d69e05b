// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A filled triangle or quadrilateral.</summary>
  public interface IAcadSolid : IAcadEntity
  {
    object Coordinates { get; }
  }
}
