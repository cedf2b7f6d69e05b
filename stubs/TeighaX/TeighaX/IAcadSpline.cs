// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A spline.</summary>
  public interface IAcadSpline : IAcadEntity
  {
    object ControlPoints { get; }

    bool Closed { get; }
  }
}
