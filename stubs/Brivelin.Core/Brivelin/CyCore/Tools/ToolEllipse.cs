// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A tool that draws an ellipse from its points.</summary>
    public abstract class ToolEllipse : ToolPointsBase
    {
        public enum EllipseType
        {
            CenterMajorPoint,
            Ordinary = CenterMajorPoint,
            OppositeCorners,
            Diameter = OppositeCorners,
            ThreePoints,
            ThreeRadius = ThreePoints,
        }

        protected ToolEllipse(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, EllipseType ellipseType, bool diameter)
            : base(doc, foil, undoText, cursor, exclusiveMode, nPoints)
        {
            Type = ellipseType;
        }

        public EllipseType Type { get; }
    }
}
