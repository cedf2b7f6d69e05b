using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Common.Tools.Roof
{
    /// <summary>
    /// Nested selection tool: a click picks the roof surface under the point (its polygon in plan);
    /// CurrRoofSurface then holds that polygon with the BaseRoofSurface as Tag, and the calling
    /// tool below gets this tool as its resulting object. CntMaxFaces tells the calling tool the
    /// scope: 1 for the picked surface only, 99999 for all surfaces of its roof.
    /// </summary>
    public class ToolSelectRoofSurfaces : CadToolNestable
    {
        public string statusText = "";

        private int cntMaxFaces;
        private Poly3 currRoofSurface;

        public ToolSelectRoofSurfaces(Document doc, BFoil foil, Tool calledTool, string undoText,
            Brivelin.CyCore.Cursors.Cursor cursor, int cntMaxFaces)
            : base(doc, foil, undoText, calledTool, cursor, null)
        {
            this.cntMaxFaces = cntMaxFaces;
            SelectionCount = 1;
        }

        /// <summary>
        /// 1 when only the picked surface is meant, 99999 when all surfaces of its roof are.
        /// </summary>
        public int CntMaxFaces
        {
            get { return cntMaxFaces; }
        }

        /// <summary>
        /// The picked surface's polygon, tagged with its BaseRoofSurface; null before a pick.
        /// </summary>
        public Poly3 CurrRoofSurface
        {
            get { return currRoofSurface; }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            foreach (IBaseObject obj in CadTool3dUniversal.AllObjects(document))
            {
                BaseRoofSurface surface = obj as BaseRoofSurface;
                if (surface == null || surface is RoofWindZoneElement || surface.RoofSurface == null || surface.RoofSurface.PointCount < 3)
                    continue;
                if (surface.RoofSurface.IsPointInside(point))
                {
                    currRoofSurface = new Poly3(surface.RoofSurface);
                    currRoofSurface.Tag = surface;
                    return LeaveObject();
                }
            }
            return Tool.Result.NONE;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            Brivelin.CyCore.Application.StatusbarText = statusText;
        }
    }
}
