// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
  /// <summary>The drawing application (a COM class of the ProgId below).</summary>
  [ProgId("TeighaX.AcadApplication")]
  public class AcadApplication : IAcadApplication
  {
    private readonly AcadDocuments m_documents = new AcadDocuments();

    public AcadDocuments Documents
    {
      get { return m_documents; }
    }

    /// <summary>Creates the object of the library class that carries the given ProgId.</summary>
    public object GetInterfaceObject(string progId)
    {
      foreach (Type type in typeof(AcadApplication).Assembly.GetTypes())
      {
        ProgIdAttribute attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
        if (attribute != null && string.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase))
          return Activator.CreateInstance(type);
      }
      throw new COMException("Cannot create an object of " + progId);
    }

    public void Quit()
    {
      m_documents.Close();
    }
  }
}
