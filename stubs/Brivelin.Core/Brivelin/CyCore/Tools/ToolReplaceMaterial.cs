// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Replaces the material or texture of a picked surface; materials belong to the CAD engine's renderer, so the tool only takes its point.</summary>
    public class ToolReplaceMaterial : Tool
    {
        public ToolReplaceMaterial(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, bool texture)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            Texture = texture;
        }

        public bool Texture { get; }
    }
}
