// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Rotates the selected objects in the view's plane.</summary>
    public class ToolRotateInViewPlane : Brivelin.CyCore.Tools.Tool
    {
        public ToolRotateInViewPlane(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
