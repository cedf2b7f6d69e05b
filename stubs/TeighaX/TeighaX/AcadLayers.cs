// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The layer table.</summary>
  public class AcadLayers : AcadTable<AcadLayer>
  {
    internal AcadLayers(AcadDocument document) : base(document)
    {
    }

    /// <summary>Adds a layer, or returns the one of that name.</summary>
    public AcadLayer Add(string name)
    {
      AcadLayer layer = Item(name);
      if (layer == null)
      {
        layer = new AcadLayer(name, Document.NextHandle());
        Records.Add(layer);
      }
      return layer;
    }

    internal override string NameOf(AcadLayer record)
    {
      return record.Name;
    }
  }
}
