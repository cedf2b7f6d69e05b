// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Points as the library passes them: double arrays of x, y, z.</summary>
  internal static class DxfPoint
  {
    public static bool IsPointCode(int code)
    {
      return (code >= 10 && code <= 18) || code == 110 || code == 210;
    }

    public static double[] From(object point)
    {
      double[] coords = point as double[];
      if (coords == null || coords.Length < 2)
        throw new ArgumentException("A point is an array of two or three doubles.");
      return new[] { coords[0], coords[1], coords.Length > 2 ? coords[2] : 0.0 };
    }

    /// <summary>Sets the coordinate of a point group (codes 10-38 and 210-230) into point.</summary>
    public static bool Read(DxfTag tag, int code, double[] point)
    {
      if (tag.Code != code && tag.Code != code + 10 && tag.Code != code + 20)
        return false;
      point[(tag.Code - code) / 10] = tag.Double;
      return true;
    }
  }
}
