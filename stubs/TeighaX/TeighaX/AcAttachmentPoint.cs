// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The attachment points of multiline text (DXF group 71).</summary>
  public enum AcAttachmentPoint
  {
    acAttachmentPointTopLeft = 1, acAttachmentPointTopCenter = 2, acAttachmentPointTopRight = 3,
    acAttachmentPointMiddleLeft = 4, acAttachmentPointMiddleCenter = 5, acAttachmentPointMiddleRight = 6,
    acAttachmentPointBottomLeft = 7, acAttachmentPointBottomCenter = 8, acAttachmentPointBottomRight = 9
  }
}
