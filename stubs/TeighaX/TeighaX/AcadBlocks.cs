// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The block table, model and paper space included.</summary>
  public class AcadBlocks : AcadTable<AcadBlock>
  {
    internal const string ModelSpaceName = "*Model_Space";
    internal const string PaperSpaceName = "*Paper_Space";

    internal AcadBlocks(AcadDocument document) : base(document)
    {
    }

    /// <summary>Adds a block at the given origin, or returns the one of that name.</summary>
    public AcadBlock Add(object insertionPoint, string name)
    {
      AcadBlock block = Item(name);
      if (block == null)
      {
        block = new AcadBlock(Document, name, DxfPoint.From(insertionPoint));
        Records.Add(block);
      }
      return block;
    }

    internal override string NameOf(AcadBlock record)
    {
      return record.Name;
    }
  }
}
