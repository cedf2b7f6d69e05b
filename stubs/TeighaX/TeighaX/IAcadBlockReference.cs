// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>An insert of a block (rotation in radians).</summary>
  public interface IAcadBlockReference : IAcadEntity
  {
    string Name { get; }

    object InsertionPoint { get; set; }

    double XScaleFactor { get; set; }

    double YScaleFactor { get; set; }

    double ZScaleFactor { get; set; }

    double Rotation { get; set; }
  }
}
