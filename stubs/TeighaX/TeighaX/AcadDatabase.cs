// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The database of a drawing: its block and line type tables.</summary>
  public class AcadDatabase
  {
    internal AcadDatabase(AcadBlocks blocks, AcadLineTypes lineTypes)
    {
      Blocks = blocks;
      Linetypes = lineTypes;
    }

    public AcadBlocks Blocks { get; private set; }

    public AcadLineTypes Linetypes { get; private set; }
  }
}
