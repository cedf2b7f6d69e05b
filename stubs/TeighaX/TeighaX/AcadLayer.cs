// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A layer record.</summary>
  public class AcadLayer : IAcadLayer
  {
    internal AcadLayer(string name, long objectID)
    {
      Name = name;
      ObjectID = objectID;
    }

    public string Name { get; private set; }

    public long ObjectID { get; private set; }

    public ACAD_COLOR color { get; set; } = ACAD_COLOR.acWhite;
  }
}
