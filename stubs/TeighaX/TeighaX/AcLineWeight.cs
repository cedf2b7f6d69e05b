// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Line weights in hundredths of a millimetre.</summary>
  public enum AcLineWeight
  {
    acLnWt000 = 0, acLnWt013 = 13, acLnWt018 = 18, acLnWt025 = 25, acLnWt035 = 35, acLnWt050 = 50, acLnWt070 = 70,
    acLnWt100 = 100, acLnWt140 = 140, acLnWt200 = 200, acLnWtByLayer = -1, acLnWtByBlock = -2, acLnWtByLwDefault = -3
  }
}
