using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using FenviVan.MelvaTix.Elements.Roof;

namespace DortaRo.Common.Tools.Roof
{
    /// <summary>
    /// Picks roofs like ToolSelectRoofs, but each further roof must lie in another foil than the
    /// roofs picked before it.
    /// </summary>
    public class ToolSelectRoofsInDifferentFoils : ToolSelectRoofs
    {
        public ToolSelectRoofsInDifferentFoils(Document doc, BFoil foil, Tool calledTool, string undoText,
            Brivelin.CyCore.Cursors.Cursor cursor, int selCount)
            : base(doc, foil, calledTool, undoText, cursor, selCount)
        {
        }

        protected override bool IsRoofSelectable(BaseRoofShape roof)
        {
            if (!base.IsRoofSelectable(roof))
                return false;
            foreach (BaseRoofShape picked in roofList)
            {
                if (picked.Foil == roof.Foil)
                    return false;
            }
            return true;
        }
    }
}
