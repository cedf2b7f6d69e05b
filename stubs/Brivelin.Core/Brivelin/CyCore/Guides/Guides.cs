// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Guides
{
    /// <summary>The guide tools (construction lines, rectangles, circles, ellipses, 3D guides) of the How toolbar; drawing guides needs the CAD engine, so a click starts nothing.</summary>
    public static class Guides
    {
        public static void OnGuidesRightClick(IView view, string key)
        {
        }

        public static void OnGuideHow1Click(IView view, string key)
        {
        }

        public static void OnGuidesHowRightClick(IView view, string key, string prefix)
        {
        }

        public static void OnGuideHow2Click(IView view, string key)
        {
        }

        public static void OnGuideHow3Click(IView view, string key)
        {
        }

        public static void OnGuideHow4Click(IView view, string key)
        {
        }

        public static void OnGuideHow5Click(IView view, string key)
        {
        }

        public static void OnGuideHow6Click(IView view, string key)
        {
        }

        public static void OnGuideHow7Click(IView view, string key)
        {
        }

        public static void OnGuideHow8Click(IView view, string key)
        {
        }

        public static void OnGuideHow9Click(IView view, string key)
        {
        }

        public static void OnGuideRectHow1Click(IView view, string key)
        {
        }

        public static void OnGuideCircleHow1Click(IView view, string key)
        {
        }

        public static void OnGuideCircleHow2Click(IView view, string key)
        {
        }

        public static void OnGuideCircleHow3Click(IView view, string key)
        {
        }

        public static void OnGuideCircleHow4Click(IView view, string key)
        {
        }

        public static void OnGuideCircleHow5Click(IView view, string key)
        {
        }

        public static void OnGuideCircleHow6Click(IView view, string key)
        {
        }

        public static void OnGuideEllipseHow1Click(IView view, string key)
        {
        }

        public static void OnGuideEllipseHow2Click(IView view, string key)
        {
        }

        public static void OnGuideEllipseHow3Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow1Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow2Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow3Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow4Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow5Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow6Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow7Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow8Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow9Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow10Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow11Click(IView view, string key)
        {
        }

        public static void OnGuideGuide3DHow12Click(IView view, string key)
        {
        }
    }
}
