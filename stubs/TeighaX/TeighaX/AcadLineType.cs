// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>A line type record: name, description and dashes (positive dash, negative gap, zero dot).</summary>
  public class AcadLineType : IOdaLineType
  {
    private double[] m_dashes = new double[0];

    internal AcadLineType(string name)
    {
      Name = name;
      Description = string.Empty;
    }

    public string Name { get; private set; }

    public string Description { get; set; }

    public int NumDashes
    {
      get { return m_dashes.Length; }
      set { Array.Resize(ref m_dashes, value); }
    }

    public double PatternLength { get; set; }

    public double get_DashLengthAt(int index)
    {
      return m_dashes[index];
    }

    public void set_DashLengthAt(int index, double length)
    {
      m_dashes[index] = length;
    }
  }
}
