// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Globalization;

namespace TeighaX
{
  /// <summary>One group of a DXF file: its code and its value.</summary>
  internal struct DxfTag
  {
    public readonly int Code;
    public readonly object Value;

    public DxfTag(int code, object value)
    {
      Code = code;
      Value = value;
    }

    public string Text
    {
      get { return Value is double ? ((double)Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(Value, CultureInfo.InvariantCulture); }
    }

    public double Double
    {
      get { return Value is double ? (double)Value : double.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture); }
    }

    public int Int
    {
      get { return Value is int ? (int)Value : (int)double.Parse(Text, NumberStyles.Float, CultureInfo.InvariantCulture); }
    }
  }
}
