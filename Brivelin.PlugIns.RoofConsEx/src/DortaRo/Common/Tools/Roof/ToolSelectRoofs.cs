using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Common.Tools.Roof
{
    /// <summary>
    /// Nested selection tool: each click picks the roof whose ground outline holds the point, until
    /// the wanted number of different roofs is picked; then the calling tool below it on the tool
    /// stack gets this tool as its resulting object and reads roofList.
    /// </summary>
    public class ToolSelectRoofs : CadToolNestable
    {
        public string statusText = "";

        /// <summary>
        /// The picked roofs, in the order of the clicks.
        /// </summary>
        public List<BaseRoofShape> roofList = new List<BaseRoofShape>();

        public ToolSelectRoofs(Document doc, BFoil foil, Tool calledTool, string undoText,
            Brivelin.CyCore.Cursors.Cursor cursor, int selCount)
            : base(doc, foil, undoText, calledTool, cursor, null)
        {
            SelectionCount = selCount;
        }

        /// <summary>
        /// Whether a roof may be picked; here every roof not yet picked.
        /// </summary>
        protected virtual bool IsRoofSelectable(BaseRoofShape roof)
        {
            return !roofList.Contains(roof);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            BaseRoofShape roof = FindRoofAt(document, point);
            if (roof != null && IsRoofSelectable(roof))
            {
                roofList.Add(roof);
                if (!EndlessSelection && roofList.Count >= SelectionCount)
                    return LeaveObject();
            }
            return Tool.Result.NONE;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            Brivelin.CyCore.Application.StatusbarText = statusText;
        }

        /// <summary>
        /// The roof (a merge group's member roof included) whose ground outline, the first points of
        /// its sections' reference edges, holds the point in plan; null where none does.
        /// </summary>
        public static BaseRoofShape FindRoofAt(Document doc, Vector3 point)
        {
            foreach (IBaseObject obj in CadTool3dUniversal.AllObjects(doc))
            {
                BaseRoofShape roof = obj as BaseRoofShape;
                if (roof == null)
                    continue;
                Poly3 outline = new Poly3();
                foreach (IBaseObject child in roof.FindChildren(typeof(BaseRoofSection), false))
                    outline.Points.Add(new Vector3(((BaseRoofSection)child).SectionProperties.Data.ReferenceEdge.p1));
                if (outline.PointCount > 2 && outline.IsPointInside(point))
                    return roof;
            }
            return null;
        }
    }
}
