using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;

namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// Selects bar elements for the bar tool below it (trim): clicks add the bars under the
    /// point, the context menu's end entry hands the selection down.
    /// </summary>
    public class BarToolSelect : DortaRo.Common.Tools.CadToolSelectElements
    {
        public BarToolSelect(Document doc, BFoil foil, Tool calledTool, string undoText,
            Brivelin.CyCore.Cursors.Cursor cursor, TypeList selTypeList)
            : base(doc, foil, calledTool, undoText, cursor, selTypeList)
        {
            SelectionCount = 0;
        }
    }
}
