// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Zooms the view onto the rectangle of two points.</summary>
    public class ToolRectZoom : Tool
    {
        public ToolRectZoom(Document doc, BFoil foil) : base(doc, foil, null)
        {
        }

        protected override Result TransferPoint(Vector3 point)
        {
            var viewMap = CurrentViewMap as ViewMap;
            if (Points.Count < 2 || viewMap == null)
            {
                return Result.Continue;
            }
            Vector3 p0 = Points[0];
            double width = Math.Abs(point.x - p0.x);
            double height = Math.Abs(point.y - p0.y);
            if (width < Util.Epsilon || height < Util.Epsilon)
            {
                return Result.Abort;
            }
            var size = viewMap.ViewControl.ClientSize;
            viewMap.PixelsPerUnit = Math.Min(size.Width / width, size.Height / height);
            viewMap.Origin = new System.Drawing.Point((int)Math.Round(-Math.Min(p0.x, point.x) * viewMap.PixelsPerUnit),
                                                      (int)Math.Round(Math.Max(p0.y, point.y) * viewMap.PixelsPerUnit));
            viewMap.UpdateView();
            // Its one step is done: the tool ends (a finished tool stays otherwise).
            document.ToolStack.Pop(Result.Finished);
            return Result.Finished;
        }
    }
}
