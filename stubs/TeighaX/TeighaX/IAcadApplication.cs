// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The drawing application: its documents and the creation of helper objects.</summary>
  public interface IAcadApplication
  {
    AcadDocuments Documents { get; }

    object GetInterfaceObject(string progId);

    void Quit();
  }
}
