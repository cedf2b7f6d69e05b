// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A line type with its dash pattern.</summary>
  public interface IOdaLineType : IAcadLineType
  {
    int NumDashes { get; set; }

    double PatternLength { get; set; }

    double get_DashLengthAt(int index);

    void set_DashLengthAt(int index, double length);
  }
}
