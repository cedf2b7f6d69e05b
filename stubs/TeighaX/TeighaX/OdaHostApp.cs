// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The host application object of the library.</summary>
  public interface OdaHostApp
  {
  }
}
