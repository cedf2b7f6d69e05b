// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The line type table.</summary>
  public class AcadLineTypes : AcadTable<AcadLineType>
  {
    internal AcadLineTypes(AcadDocument document) : base(document)
    {
    }

    /// <summary>Adds a line type; a name that exists already throws, as in the library.</summary>
    public AcadLineType Add(string name)
    {
      if (Item(name) != null)
        throw new ArgumentException("Duplicate line type " + name);
      AcadLineType lineType = new AcadLineType(name);
      Records.Add(lineType);
      return lineType;
    }

    internal override string NameOf(AcadLineType record)
    {
      return record.Name;
    }
  }
}
