// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>The dimensioning tools of the How toolbar; dimensions need the CAD engine, so a click starts nothing.</summary>
    public static class Measures
    {
        public static void OnMeasureRightClick(IView view, string key)
        {
        }

        public static void OnMeasureHow1Click(IView view, string key)
        {
        }

        public static void OnMeasureHow1RightClick(IView view, string key)
        {
        }

        public static void OnMeasureHow2Click(IView view, string key)
        {
        }

        public static void OnMeasureHow2RightClick(IView view, string key)
        {
        }

        public static void OnMeasureHow3Click(IView view, string key)
        {
        }

        public static void OnMeasureHow3RightClick(IView view, string key)
        {
        }

        public static void OnMeasureHow4Click(IView view, string key)
        {
        }

        public static void OnMeasureHow5Click(IView view, string key)
        {
        }
    }
}
