// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Colour indices.</summary>
  public enum ACAD_COLOR
  {
    acByBlock = 0, acRed = 1, acYellow = 2, acGreen = 3, acCyan = 4, acBlue = 5, acMagenta = 6, acWhite = 7, acByLayer = 256
  }
}
