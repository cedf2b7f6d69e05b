using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using DortaRo.Common.Tools;
using DortaRo.Common.Tools.Roof;
using DortaRo.Elements.BarElements;

namespace DortaRo.Tools.BarElements
{
    /// <summary>
    /// Inserts a bar between two clicked points; the roof (surface) picked by the selection tool
    /// above it gives the reference plane. Each further pair of clicks inserts another bar.
    /// </summary>
    public class ToolInsertBar2P : CadTool3dUniversal
    {
        protected readonly BarBaseProperties barProperties;

        public ToolInsertBar2P(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor,
            Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProperties)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Straight)
        {
            this.barProperties = barProperties;
            restrictToWorkingPlane = false;
        }

        /// <summary>
        /// The width of the bars the tool inserts.
        /// </summary>
        public override double CrossSectionWidth
        {
            get { return barProperties.Width; }
        }

        /// <summary>
        /// The height of the bars the tool inserts.
        /// </summary>
        public override double CrossSectionHeight
        {
            get { return barProperties.Height; }
        }

        public override void OnDataReceived(Tool.Result result)
        {
            base.OnDataReceived(result);
            ToolSelectRoofSurfaces selection = resultingObject as ToolSelectRoofSurfaces;
            if (selection != null && selection.CurrRoofSurface != null)
                SetReferencePlane(selection.CurrRoofSurface.GetCenter());
        }

        /// <summary>
        /// The axis of the bar from the two clicked points.
        /// </summary>
        protected virtual Line3 GetAxis(Vector3 first, Vector3 second)
        {
            return new Line3(first, second);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            if (Poly.PointCount == 1)
            {
                P1 = new Vector3(point);
                return Tool.Result.NONE;
            }
            P2 = new Vector3(point);
            Line3 axis = GetAxis(P1, P2);
            Poly.Points.Clear();
            if (axis.p1.GetDistanceTo(axis.p2) < 0.001)
                return Tool.Result.NONE;
            BarBaseElement bar = new BarBaseElement(document, new BarBaseProperties(barProperties), axis);
            // The bar keeps the 3D tool it was placed with: its position page is shown for bars that have one.
            bar.universalTool3D = this;
            bar.AddUndoEntry(Document.UndoMode.Add, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Insert);
            document.Insert(bar, foil);
            return Tool.Result.NONE;
        }
    }
}
