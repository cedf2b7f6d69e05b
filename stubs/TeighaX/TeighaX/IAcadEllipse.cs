// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An ellipse.</summary>
  public interface IAcadEllipse : IAcadEntity
  {
    object Center { get; }

    double MajorRadius { get; }

    double MinorRadius { get; }

    object Normal { get; }

    object StartPoint { get; }

    object EndPoint { get; }
  }
}
