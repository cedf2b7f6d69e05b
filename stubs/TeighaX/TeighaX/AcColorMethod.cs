// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>How a colour is given.</summary>
  public enum AcColorMethod
  {
    acColorMethodByLayer = 192, acColorMethodByBlock = 193, acColorMethodByRGB = 194, acColorMethodByACI = 195, acColorMethodForeground = 197
  }
}
