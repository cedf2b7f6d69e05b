// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An arc (angles in radians, counter-clockwise).</summary>
  public interface IAcadArc : IAcadEntity
  {
    object Center { get; set; }

    double Radius { get; set; }

    object Normal { get; set; }

    object StartPoint { get; }

    object EndPoint { get; }
  }
}
