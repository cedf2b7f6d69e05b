// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A single line of text (rotation in degrees, as the importer reads it).</summary>
  public interface IAcadText : IAcadEntity
  {
    string TextString { get; set; }

    object InsertionPoint { get; set; }

    object TextAlignmentPoint { get; set; }

    double Height { get; set; }

    double Rotation { get; set; }

    double ScaleFactor { get; set; }

    AcAlignment Alignment { get; set; }
  }
}
