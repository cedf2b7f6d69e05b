// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections;

namespace TeighaX
{
  /// <summary>A block (model space included): its entities and the methods that add them.</summary>
  public interface IAcadBlock : IEnumerable
  {
    string Name { get; }

    long ObjectID { get; }

    object Origin { get; }

    int Count { get; }

    IAcadLine AddLine(object startPoint, object endPoint);

    IAcadPoint AddPoint(object point);

    IAcadMText AddMText(object insertionPoint, double width, string text);

    IAcadPolyline AddPolyline(object verticesList);

    IAcadHatch AddHatch(int patternType, string patternName, bool associativity, object hatchObjectType);

    IAcadBlockReference InsertBlock(object insertionPoint, string name, double xScale, double yScale, double zScale, double rotation, object password);
  }
}
