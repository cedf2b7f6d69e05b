// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
  /// <summary>A drawing held in memory.</summary>
  public class AcadDocument : IAcadDocument
  {
    private readonly AcadDocuments m_owner;
    private readonly AcadLayers m_layers;
    private readonly AcadBlocks m_blocks;
    private readonly AcadLineTypes m_lineTypes;
    private readonly AcadDatabase m_database;
    private long m_lastHandle = 0x20;

    internal AcadDocument(AcadDocuments owner, string fullName)
    {
      m_owner = owner;
      FullName = fullName;
      m_layers = new AcadLayers(this);
      m_blocks = new AcadBlocks(this);
      m_lineTypes = new AcadLineTypes(this);
      m_database = new AcadDatabase(m_blocks, m_lineTypes);
      m_layers.Add("0");
      m_lineTypes.Add("BYBLOCK");
      m_lineTypes.Add("BYLAYER");
      m_lineTypes.Add("CONTINUOUS");
      m_blocks.Add(new double[3], AcadBlocks.ModelSpaceName);
      m_blocks.Add(new double[3], AcadBlocks.PaperSpaceName);
    }

    public string FullName { get; private set; }

    public AcadLayers Layers
    {
      get { return m_layers; }
    }

    public AcadBlocks Blocks
    {
      get { return m_blocks; }
    }

    public AcadDatabase Database
    {
      get { return m_database; }
    }

    public AcadBlock ModelSpace
    {
      get { return m_blocks.Item(AcadBlocks.ModelSpaceName); }
    }

    /// <summary>Writes the drawing as ASCII DXF; DWG is not written by this stand-in.</summary>
    public void SaveAs(string fullFileName, object saveAsType, object securityParams)
    {
      AcSaveAsType type = saveAsType is AcSaveAsType ? (AcSaveAsType)saveAsType : AcSaveAsType.acR14_dxf;
      if (!type.ToString().EndsWith("_dxf"))
        throw new COMException("Only DXF files are written: " + type);
      DxfWriter.Write(this, fullFileName, type);
      FullName = fullFileName;
    }

    /// <summary>
    /// saveChanges and fileName are ignored in this stub, so closing never saves; in the
    /// AutoCAD-style ActiveX API a true saveChanges saves the drawing first.
    /// </summary>
    public void Close(object saveChanges = null, object fileName = null)
    {
      m_owner.Remove(this);
    }

    internal long NextHandle()
    {
      return ++m_lastHandle;
    }
  }
}
