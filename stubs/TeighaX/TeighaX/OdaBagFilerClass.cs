// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
  /// <summary>Dumps an entity into its DXF groups (a COM class of the ProgId below).</summary>
  [ProgId("TeighaX.OdaBagFiler")]
  public class OdaBagFilerClass : IOdaBagFiler
  {
    /// <summary>Gives the entity's groups as parallel arrays: short codes and their values, points as double[3].</summary>
    public void ObjectToBuffer(object entity, ref object codes, ref object values)
    {
      AcadEntity acadEntity = entity as AcadEntity;
      if (acadEntity == null)
        throw new ArgumentException("Not an entity of this library.", "entity");
      DxfTags tags = new DxfTags();
      acadEntity.Write(tags);
      short[] codeArray;
      object[] valueArray;
      tags.ToBuffer(out codeArray, out valueArray);
      codes = codeArray;
      values = valueArray;
    }
  }
}
