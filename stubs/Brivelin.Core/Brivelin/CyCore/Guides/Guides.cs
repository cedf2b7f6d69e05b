// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Guides
{
    /// <summary>The guide tools (construction lines, rectangles, circles, ellipses, 3D guides) of the How toolbar: a click starts
    /// the family's guide tool, which takes the shape's defining points and inserts the guide into the active foil. The real
    /// How choices differ in how the points are taken (angles, offsets); the stand-in takes them as the user clicks them, so
    /// every choice of a family starts the same tool. A right click shows the guides' properties.</summary>
    public static class Guides
    {
        public static void OnGuidesRightClick(IView view, string key)
        {
            ShowProperties();
        }

        public static void OnGuideHow1Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuidesHowRightClick(IView view, string key, string prefix)
        {
            ShowProperties();
        }

        public static void OnGuideHow2Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow3Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow4Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow5Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow6Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow7Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow8Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideHow9Click(IView view, string key)
        {
            StartLine(view, key);
        }

        public static void OnGuideRectHow1Click(IView view, string key)
        {
            Start(view, v => new GuideRectTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideCircleHow1Click(IView view, string key)
        {
            Start(view, v => new GuideCircleTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideCircleHow2Click(IView view, string key)
        {
            Start(view, v => new GuideCircleTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideCircleHow3Click(IView view, string key)
        {
            Start(view, v => new GuideCircleTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideCircleHow4Click(IView view, string key)
        {
            Start(view, v => new GuideCircleTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideCircleHow5Click(IView view, string key)
        {
            Start(view, v => new GuideCircleTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideCircleHow6Click(IView view, string key)
        {
            Start(view, v => new GuideCircleTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideEllipseHow1Click(IView view, string key)
        {
            Start(view, v => new GuideEllipseTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideEllipseHow2Click(IView view, string key)
        {
            Start(view, v => new GuideEllipseTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideEllipseHow3Click(IView view, string key)
        {
            Start(view, v => new GuideEllipseTool(v.Document, v.ActiveFoil, key));
        }

        public static void OnGuideGuide3DHow1Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow2Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow3Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow4Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow5Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow6Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow7Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow8Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow9Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow10Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow11Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        public static void OnGuideGuide3DHow12Click(IView view, string key)
        {
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { In3D = true });
        }

        /// <summary>Starts a guide line tool: a "GuideRange" is the stretch between its points, a "GuideLine" reaches beyond both.</summary>
        private static void StartLine(IView view, string key)
        {
            GuideLineExtensionType extension = key == "GuideRange" ? GuideLineExtensionType.None : GuideLineExtensionType.Both;
            Start(view, v => new GuideLineTool(v.Document, v.ActiveFoil, key) { ExtensionType = extension });
        }

        /// <summary>Puts the tool made for the view's document on its tool stack, ending the running tools.</summary>
        private static void Start(IView view, System.Func<IView, Tools.Tool> create)
        {
            if (view != null && view.Document != null)
                view.Document.ToolStack.Push(create(view), true);
        }

        /// <summary>Shows the properties new guides take (made and registered on first use).</summary>
        private static void ShowProperties()
        {
            PropertiesDialog.Show(GuideProperties.Current, "Guides");
        }
    }
}
