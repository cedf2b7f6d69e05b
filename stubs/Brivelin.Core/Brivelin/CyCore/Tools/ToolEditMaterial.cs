// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Edits the material of a picked surface; materials belong to the CAD engine's renderer, so the tool only takes its point.</summary>
    public class ToolEditMaterial : Tool
    {
        public ToolEditMaterial(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }
    }
}
