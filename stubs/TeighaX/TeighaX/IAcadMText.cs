// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Multiline text (rotation in radians).</summary>
  public interface IAcadMText : IAcadEntity
  {
    string TextString { get; set; }

    object InsertionPoint { get; set; }

    double Height { get; set; }

    double Width { get; set; }

    double Rotation { get; set; }

    AcAttachmentPoint AttachmentPoint { get; set; }
  }
}
