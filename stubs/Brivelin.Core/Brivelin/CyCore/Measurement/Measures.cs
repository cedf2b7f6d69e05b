// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>The dimensioning tools of the How toolbar: a click starts the dimension tool of the family the key names. The real
    /// How choices differ in the direction a length is taken in; the stand-in's lengths run along their points, so every choice
    /// of a family starts the same tool.</summary>
    public static class Measures
    {
        public static void OnMeasureRightClick(IView view, string key)
        {
            // Dimensions keep no properties of their own in the stand-in: there are none to show.
        }

        public static void OnMeasureHow1Click(IView view, string key)
        {
            Start(view, key);
        }

        public static void OnMeasureHow1RightClick(IView view, string key)
        {
            // Dimensions keep no properties of their own in the stand-in: there are none to show.
        }

        public static void OnMeasureHow2Click(IView view, string key)
        {
            Start(view, key);
        }

        public static void OnMeasureHow2RightClick(IView view, string key)
        {
            // Dimensions keep no properties of their own in the stand-in: there are none to show.
        }

        public static void OnMeasureHow3Click(IView view, string key)
        {
            Start(view, key);
        }

        public static void OnMeasureHow3RightClick(IView view, string key)
        {
            // Dimensions keep no properties of their own in the stand-in: there are none to show.
        }

        public static void OnMeasureHow4Click(IView view, string key)
        {
            Start(view, key);
        }

        public static void OnMeasureHow5Click(IView view, string key)
        {
            Start(view, key);
        }

        /// <summary>Puts the dimension tool of the family (single, multiple or cumulative lengths, angle, height) on the tool stack
        /// of the view's document, ending the running tools.</summary>
        private static void Start(IView view, string key)
        {
            if (view == null || view.Document == null)
                return;
            var tool = new MeasureTool(view.Document, view.ActiveFoil, key);
            switch (key)
            {
                case "MultiMeasurement":
                    tool.PointCount = 0;
                    break;
                case "CumulativeMeasurement":
                    tool.Kind = BMeasure.MeasureKind.Cumulative;
                    tool.PointCount = 0;
                    break;
                case "AngleMeasurement":
                    tool.Kind = BMeasure.MeasureKind.Angle;
                    tool.PointCount = 3;
                    break;
                case "HeightMeasurement1":
                case "HeightMeasurement2":
                    tool.Kind = BMeasure.MeasureKind.Height;
                    tool.PointCount = 1;
                    break;
            }
            view.Document.ToolStack.Push(tool, true);
        }
    }
}
