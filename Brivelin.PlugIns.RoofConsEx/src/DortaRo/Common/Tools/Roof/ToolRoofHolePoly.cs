using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Common.Tools.Roof
{
    /// <summary>
    /// Cuts a polygonal opening into a roof: the roof surface comes from the selection tool above
    /// it, then each click adds a corner in plan; a click back on the first corner closes the
    /// polygon and cuts the opening.
    /// </summary>
    public class ToolRoofHolePoly : CadTool3dUniversal
    {
        public string statusText = "";

        private BaseRoofSurface selSurface;
        private Poly3 hole = new Poly3();

        public ToolRoofHolePoly(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, Tool.ExclusiveMode.NONE, ToolPolygon.PolyType.Straight)
        {
            restrictToWorkingPlane = false;
        }

        public override void OnDataReceived(Tool.Result result)
        {
            base.OnDataReceived(result);
            ToolSelectRoofSurfaces selection = resultingObject as ToolSelectRoofSurfaces;
            if (selection != null && selection.CurrRoofSurface != null)
            {
                selSurface = selection.CurrRoofSurface.Tag as BaseRoofSurface;
                SetReferencePlane(selection.CurrRoofSurface.GetCenter());
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            if (selSurface == null)
                return Tool.Result.NONE;
            Vector3 corner = new Vector3(point.x, point.y, 0);
            if (hole.PointCount > 2 && hole.Points[0].GetDistanceTo(corner) < 0.001)
            {
                ToolRoofHoleRect.InsertOpening(document, selSurface, hole);
                return Tool.Result.FINISHED;
            }
            hole.Points.Add(corner);
            return Tool.Result.NONE;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            Brivelin.CyCore.Application.StatusbarText = statusText;
        }
    }
}
