// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>The open documents of the application.</summary>
  public class AcadDocuments : IEnumerable
  {
    private readonly List<AcadDocument> m_documents = new List<AcadDocument>();

    public int Count
    {
      get { return m_documents.Count; }
    }

    /// <summary>Adds a new, empty document (the template is not used).</summary>
    public AcadDocument Add(object template)
    {
      AcadDocument document = new AcadDocument(this, null);
      m_documents.Add(document);
      return document;
    }

    /// <summary>Opens an ASCII DXF file; other files throw.</summary>
    public AcadDocument Open(string name, object readOnly, object password)
    {
      AcadDocument document = new AcadDocument(this, name);
      DxfReader.Read(document, name);
      m_documents.Add(document);
      return document;
    }

    /// <summary>Closes all documents.</summary>
    public void Close()
    {
      m_documents.Clear();
    }

    internal void Remove(AcadDocument document)
    {
      m_documents.Remove(document);
    }

    public IEnumerator GetEnumerator()
    {
      return m_documents.GetEnumerator();
    }
  }
}
