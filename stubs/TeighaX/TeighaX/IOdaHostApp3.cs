// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The host application's interface that hands out the drawing application.</summary>
  public interface IOdaHostApp3 : OdaHostApp
  {
    AcadApplication Application { get; }
  }
}
