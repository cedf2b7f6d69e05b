// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Measuring
{
    /// <summary>The measuring tools (distances, areas, angles) of the How toolbar; measuring needs the CAD engine, so a click starts nothing.</summary>
    public static class Measuring
    {
        public static void OnMeasuringRightClick(IView view)
        {
        }

        public static void OnMeasuringHow1Click(IView view)
        {
        }

        public static void OnMeasuringHow2Click(IView view)
        {
        }

        public static void OnMeasuringHow3Click(IView view)
        {
        }

        public static void OnMeasuringHow5Click(IView view)
        {
        }

        public static void OnMeasuringHow4Click(IView view)
        {
        }
    }
}
