// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools.MultiCopy
{
    /// <summary>Places copies of the selection: a base point, then one target point per copy.</summary>
    public class ToolMultiCopy : ToolTransformSelection
    {
        public ToolMultiCopy(Document doc, BFoil foil)
            : base(doc, TransformKind.Move, AxisType.Z, true, "Copy")
        {
        }
    }
}
