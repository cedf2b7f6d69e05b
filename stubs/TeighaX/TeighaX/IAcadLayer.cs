// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A layer.</summary>
  public interface IAcadLayer
  {
    string Name { get; }

    long ObjectID { get; }

    ACAD_COLOR color { get; set; }
  }
}
