// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// Lets the user pick a drawn polygon (closed, or with <c>allowOpen</c> any) for the tool below it: a click picks
    /// the nearest 2D polygon under the point (the plan view's picking) and hands a copy of its points down
    /// (FINISHED_CONTINUE); a click beside every polygon picks nothing and the chooser waits.
    /// </summary>
    public class ToolChoosePoly : Tool
    {
        private readonly bool m_allowOpen;

        public ToolChoosePoly(Document doc, BFoil foil, bool allowOpen, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.WORKING_PLANE)
        {
            m_allowOpen = allowOpen;
        }

        protected override Result TransferPoint(Brivelin.CyMath.Vector3 point)
        {
            ViewMap2D viewMap = CurrentViewMap as ViewMap2D;
            if (viewMap == null)
            {
                return Result.Continue;
            }
            var args = new ObjectDetectionArgs();
            args.IncludeTypes.Add(typeof(Graphics2D.BasePoly));
            foreach (IBaseObject hit in viewMap.ObjectsUnderCursor(point, args))
            {
                Brivelin.CyMath.Geo3D.Poly3 polygon = ((Graphics2D.BasePoly)hit).Polygon;
                if (polygon.Closed || m_allowOpen)
                {
                    resultingObject = new Brivelin.CyMath.Geo3D.Poly3(polygon);
                    return Result.FINISHED_CONTINUE;
                }
            }
            return Result.Continue;
        }
    }
}
