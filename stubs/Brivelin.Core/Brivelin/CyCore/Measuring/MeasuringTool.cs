// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Measuring
{
    /// <summary>Measures in a view: a distance, a point's distance from a line, a polyline's length or an angle; the value shows in the status bar.</summary>
    public class MeasuringTool : Brivelin.CyCore.Tools.Tool
    {
        /// <summary>What the tool measures.</summary>
        public enum MeasuringMode
        {
            /// <summary>The distance of two points.</summary>
            Distance,
            /// <summary>The distance of a third point from the line through the first two.</summary>
            LinePoint,
            /// <summary>The length of the polyline through the points, until the input ends.</summary>
            Polygon,
            /// <summary>The angle at the second point between the lines to the first and the third, in degrees.</summary>
            Angle
        }

        public MeasuringTool(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        public MeasuringMode Mode { get; set; }

        /// <summary>The value last measured.</summary>
        public double MeasuredValue { get; private set; }

        /// <summary>Measures once the mode has its points and starts over; a polyline's length grows with each point.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (Points.Count >= 2 && Points[Points.Count - 2].GetDistanceTo(point) < Util.Epsilon && Mode != MeasuringMode.Polygon)
            {
                // The same point twice measures nothing: the tool waits for another.
                Points.RemoveAt(Points.Count - 1);
                return Result.Continue;
            }
            int needed = Mode == MeasuringMode.Distance ? 2 : Mode == MeasuringMode.Polygon ? 1 : 3;
            if (Points.Count < needed)
                return Result.Continue;
            switch (Mode)
            {
                case MeasuringMode.Distance:
                    Show("Distance", Points[0].GetDistanceTo(point));
                    return Result.CompleteNew;
                case MeasuringMode.LinePoint:
                    Vector3 direction = Points[1] - Points[0];
                    Show("Distance", Vector3.CrossProduct(direction, point - Points[0]).Length / direction.Length);
                    return Result.CompleteNew;
                case MeasuringMode.Angle:
                    Show("Angle", (Points[0] - Points[1]).GetAngleTo(point - Points[1]) * 180.0 / Math.PI);
                    return Result.CompleteNew;
                default:
                    double length = 0.0;
                    for (int i = 1; i < Points.Count; i++)
                        length += Points[i - 1].GetDistanceTo(Points[i]);
                    Show("Length", length);
                    return Result.Continue;
            }
        }

        /// <summary>Keeps the value and shows it in the main window's status bar.</summary>
        private void Show(string what, double value)
        {
            MeasuredValue = value;
            if (Application.MDIParent != null)
                Application.MDIParent.StatusText = string.Format("{0}: {1:0.###}", what, value);
        }
    }
}
