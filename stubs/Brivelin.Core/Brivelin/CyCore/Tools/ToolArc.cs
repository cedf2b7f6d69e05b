// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that draws an arc from its points.</summary>
    public abstract class ToolArc : ToolPointsBase
    {
        public enum ArcType
        {
            ThreePoint,
            CenterEnds,
            Tangent = CenterEnds,
            TwoPointBulge,
            BulgePoint = TwoPointBulge,
        }

        protected ToolArc(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, ArcType arcType, bool counterClockwise)
            : base(doc, foil, undoText, cursor, exclusiveMode, nPoints)
        {
            Type = arcType;
        }

        public ArcType Type { get; }
    }
}
