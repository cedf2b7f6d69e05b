// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A dimension.</summary>
  public interface IAcadDimension : IAcadEntity
  {
    double TextHeight { get; }
  }
}
