// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyCore.Tools.Relative
{
    /// <summary>Asks for the triangles of the surface under the cursor that a point is placed relative to.</summary>
    public delegate Triangle3List SurfaceUnderCursorEventHandler(object sender, EventArgsRelativeTo e);
}
