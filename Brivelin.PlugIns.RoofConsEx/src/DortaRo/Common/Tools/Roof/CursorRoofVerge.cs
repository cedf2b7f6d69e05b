using Brivelin.CyCore.Tools;

namespace DortaRo.Common.Tools.Roof
{
    /// <summary>
    /// Cursor of the verge tool: the universal 3D cursor, drawing the picked roof surface and the
    /// verge's reference edge.
    /// </summary>
    public class CursorRoofVerge : Cursor3dUniversal
    {
        public CursorRoofVerge(Tool tool) : base(tool)
        {
        }
    }
}
