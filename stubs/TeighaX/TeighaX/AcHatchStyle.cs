// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Island detection style of a hatch (DXF group 75).</summary>
  public enum AcHatchStyle
  {
    acHatchStyleNormal = 0, acHatchStyleOuter = 1, acHatchStyleIgnore = 2
  }
}
