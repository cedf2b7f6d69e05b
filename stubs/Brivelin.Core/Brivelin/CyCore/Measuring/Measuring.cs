// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Measuring
{
    /// <summary>The measuring tools (distances, lengths, angles) of the How toolbar: a click starts the measuring tool in its mode.
    /// The polyline with text (How5) measures as the polyline does; its value shows in the status bar, no text is placed.</summary>
    public static class Measuring
    {
        public static void OnMeasuringRightClick(IView view)
        {
            // Measuring keeps no properties of its own to show: there is nothing to do.
        }

        public static void OnMeasuringHow1Click(IView view)
        {
            Start(view, MeasuringTool.MeasuringMode.Distance);
        }

        public static void OnMeasuringHow2Click(IView view)
        {
            Start(view, MeasuringTool.MeasuringMode.LinePoint);
        }

        public static void OnMeasuringHow3Click(IView view)
        {
            Start(view, MeasuringTool.MeasuringMode.Polygon);
        }

        public static void OnMeasuringHow5Click(IView view)
        {
            Start(view, MeasuringTool.MeasuringMode.Polygon);
        }

        public static void OnMeasuringHow4Click(IView view)
        {
            Start(view, MeasuringTool.MeasuringMode.Angle);
        }

        /// <summary>Puts a measuring tool of the mode on the tool stack of the view's document, ending the running tools.</summary>
        private static void Start(IView view, MeasuringTool.MeasuringMode mode)
        {
            if (view != null && view.Document != null)
                view.Document.ToolStack.Push(new MeasuringTool(view.Document, view.ActiveFoil, "Measuring") { Mode = mode }, true);
        }
    }
}
