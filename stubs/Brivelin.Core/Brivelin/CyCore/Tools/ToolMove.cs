// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Moves the selected objects.</summary>
    public class ToolMove : Brivelin.CyCore.Tools.Tool
    {
        public ToolMove(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>How far the objects are moved.</summary>
        public virtual Vector3 Translation { get; set; }
    }
}
