// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Hatch or gradient.</summary>
  public enum AcHatchObjectType
  {
    acHatchObject = 0, acGradientObject = 1
  }
}
