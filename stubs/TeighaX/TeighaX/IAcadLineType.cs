// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A line type.</summary>
  public interface IAcadLineType
  {
    string Name { get; }

    string Description { get; set; }
  }
}
