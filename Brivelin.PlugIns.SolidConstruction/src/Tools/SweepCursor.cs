#region Using directives

using System.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  /// <summary>
  /// Cursor of the sweep tool: shows the path drawn so far.
  /// </summary>
  public class SweepCursor : CursorStandard
  {
    private readonly SolidToolSweep _tool;

    public SweepCursor(SolidToolSweep tool, IList propsList)
      : base(tool, CursorType.Line)
    {
      this._tool = tool;
    }

    /// <summary>
    /// Rebuilds the preview lines from the tool's path.
    /// </summary>
    public void Update()
    {
      this.Lines3DClear();
      if (this._tool.Poly == null || this._tool.Poly.PointCount < 2)
      {
        return;
      }
      Poly3List polys = new Poly3List();
      polys.Add(new Poly3(this._tool.Poly));
      this.Lines3DAddPolys(polys);
    }
  }
}
