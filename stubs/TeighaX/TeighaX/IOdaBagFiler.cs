// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>Dumps an entity into its DXF groups.</summary>
  public interface IOdaBagFiler
  {
    void ObjectToBuffer(object entity, ref object codes, ref object values);
  }
}
