using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using DortaRo.Common.Tools;
using DortaRo.Elements.BarElements;

namespace DortaRo.Elements.Edit
{
    /// <summary>
    /// Trims the bars handed by the selection tool on one or two planes: each click picks the
    /// roof surface under it as a plane; with all planes picked each bar's axis is cut where it
    /// pierces the planes, keeping the part on the side of the bar's start.
    /// </summary>
    public class BarToolTrim : CadTool3dUniversal
    {
        public string statusText = "";

        private readonly int planeCount;
        private readonly BaseObjectCollList bars = new BaseObjectCollList();
        private readonly System.Collections.Generic.List<PlanePN> planes = new System.Collections.Generic.List<PlanePN>();

        public BarToolTrim(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, int planeCount)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Straight)
        {
            this.planeCount = planeCount;
        }

        public override void OnDataReceived(Tool.Result result)
        {
            base.OnDataReceived(result);
            CadToolSelectElements selection = resultingObject as CadToolSelectElements;
            if (selection != null)
                bars.AddRange(selection.selectedObj);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            SetReferencePlane(point);
            if (CurrRoofSurface == null)
                return Tool.Result.NONE;
            planes.Add(referencePlane);
            if (planes.Count < planeCount)
                return Tool.Result.NONE;
            foreach (IBaseObject obj in bars)
            {
                BarBaseElement bar = obj as BarBaseElement;
                if (bar == null)
                    continue;
                foreach (PlanePN plane in planes)
                {
                    Vector3 cut = plane.Intersection(bar.Axis.p1, bar.Axis.p2);
                    if (cut != null)
                        bar.Axis.p2 = cut;
                }
            }
            return Tool.Result.FINISHED;
        }
    }
}
