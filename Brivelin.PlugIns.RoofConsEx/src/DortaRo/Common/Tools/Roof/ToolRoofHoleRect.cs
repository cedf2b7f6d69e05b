using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Common.Tools.Roof
{
    /// <summary>
    /// Cuts a rectangular opening into a roof: the roof surface comes from the selection tool
    /// above it, then two clicks give opposite corners of the rectangle in plan.
    /// </summary>
    public class ToolRoofHoleRect : CadToolRectOnPlane
    {
        public string statusText = "";

        /// <summary>
        /// The surface picked by the selection tool; the opening goes into its roof.
        /// </summary>
        protected BaseRoofSurface selSurface;

        public ToolRoofHoleRect(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null)
        {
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
            Tool.Result result = base.TransferPoint(point);
            if (result == Tool.Result.FINISHED && selSurface != null)
            {
                Poly3 hole = new Poly3();
                hole.Points.Add(new Vector3(P1.x, P1.y, 0));
                hole.Points.Add(new Vector3(P2.x, P1.y, 0));
                hole.Points.Add(new Vector3(P2.x, P2.y, 0));
                hole.Points.Add(new Vector3(P1.x, P2.y, 0));
                InsertOpening(document, selSurface, hole);
            }
            return result;
        }

        /// <summary>
        /// Inserts the opening with the outline as a child of the surface's roof.
        /// </summary>
        public static RoofOpening InsertOpening(Document doc, BaseRoofSurface surface, Poly3 outline)
        {
            BaseRoofShape roof = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
            if (roof == null)
                return null;
            RoofOpening opening = new RoofOpening(doc, outline);
            opening.AddUndoEntry(Document.UndoMode.Add, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Insert);
            roof.AddChildElement(opening, true);
            return opening;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            if (referencePlane != null)
                Brivelin.CyCore.Application.StatusbarText = statusText;
        }
    }
}
