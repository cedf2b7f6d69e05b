// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A drawing: its tables, its blocks and its model space.</summary>
  public interface IAcadDocument
  {
    string FullName { get; }

    AcadLayers Layers { get; }

    AcadBlocks Blocks { get; }

    AcadDatabase Database { get; }

    AcadBlock ModelSpace { get; }

    void SaveAs(string fullFileName, object saveAsType, object securityParams);

    void Close(object saveChanges = null, object fileName = null);
  }
}
