// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Runtime.InteropServices;

namespace TeighaX
{
  /// <summary>The creatable host application (a COM class of the ProgId below).</summary>
  [ProgId("TeighaX.OdaHostApp")]
  public class OdaHostAppClass : IOdaHostApp3
  {
    private readonly AcadApplication m_application = new AcadApplication();

    public AcadApplication Application
    {
      get { return m_application; }
    }
  }
}
