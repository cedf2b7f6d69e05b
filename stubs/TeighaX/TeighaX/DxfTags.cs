// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>A list of DXF groups, with helpers for points (x in code, y in code+10, z in code+20).</summary>
  internal class DxfTags : List<DxfTag>
  {
    public void Add(int code, object value)
    {
      Add(new DxfTag(code, value));
    }

    public void AddPoint(int code, double[] point)
    {
      Add(code, point[0]);
      Add(code + 10, point[1]);
      Add(code + 20, point.Length > 2 ? point[2] : 0.0);
    }

    /// <summary>The groups with each point's coordinates joined into one double[3] under its x code.</summary>
    public void ToBuffer(out short[] codes, out object[] values)
    {
      List<short> codeList = new List<short>();
      List<object> valueList = new List<object>();
      for (int i = 0; i < Count; i++)
      {
        DxfTag tag = this[i];
        if (DxfPoint.IsPointCode(tag.Code) && i + 1 < Count && this[i + 1].Code == tag.Code + 10)
        {
          bool hasZ = i + 2 < Count && this[i + 2].Code == tag.Code + 20;
          codeList.Add((short)tag.Code);
          valueList.Add(new[] { tag.Double, this[i + 1].Double, hasZ ? this[i + 2].Double : 0.0 });
          i += hasZ ? 2 : 1;
          continue;
        }
        codeList.Add((short)tag.Code);
        valueList.Add(tag.Value);
      }
      codes = codeList.ToArray();
      values = valueList.ToArray();
    }
  }
}
