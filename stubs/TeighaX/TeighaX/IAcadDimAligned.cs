// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An aligned linear dimension.</summary>
  public interface IAcadDimAligned : IAcadDimension
  {
    double ArrowheadSize { get; }

    double DimensionLineExtend { get; }

    double ExtensionLineExtend { get; }

    double ExtensionLineOffset { get; }

    bool ExtLine1Suppress { get; }

    bool ExtLine2Suppress { get; }

    AcDimArrowheadType Arrowhead1Type { get; }
  }
}
