// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;

namespace TeighaX
{
  /// <summary>The properties every entity has.</summary>
  public interface IAcadEntity
  {
    string EntityName { get; }

    long ObjectID { get; }

    string Layer { get; set; }

    string Linetype { get; set; }

    double LinetypeScale { get; set; }

    AcLineWeight Lineweight { get; set; }

    ACAD_COLOR color { get; set; }

    IAcadAcCmColor TrueColor { get; set; }

    bool Visible { get; set; }
  }
}
