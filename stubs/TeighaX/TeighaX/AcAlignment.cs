// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The alignments of single-line text.</summary>
  public enum AcAlignment
  {
    acAlignmentLeft = 0, acAlignmentCenter = 1, acAlignmentRight = 2, acAlignmentAligned = 3, acAlignmentMiddle = 4, acAlignmentFit = 5,
    acAlignmentTopLeft = 6, acAlignmentTopCenter = 7, acAlignmentTopRight = 8, acAlignmentMiddleLeft = 9, acAlignmentMiddleCenter = 10,
    acAlignmentMiddleRight = 11, acAlignmentBottomLeft = 12, acAlignmentBottomCenter = 13, acAlignmentBottomRight = 14
  }
}
