// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A hatch: pattern and boundary loops.</summary>
  public interface IAcadHatch : IAcadEntity
  {
    string PatternName { get; }

    double PatternAngle { get; set; }

    double PatternScale { get; set; }

    AcHatchObjectType HatchObjectType { get; }

    AcHatchStyle HatchStyle { get; set; }

    int NumberOfLoops { get; }

    void AppendOuterLoop(object objectArray);

    void AppendInnerLoop(object objectArray);
  }
}
