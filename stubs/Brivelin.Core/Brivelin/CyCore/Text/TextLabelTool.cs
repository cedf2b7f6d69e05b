// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Text
{
    /// <summary>The text label tool of the How toolbar; placing labels needs the CAD engine's drawing, so a click starts nothing.</summary>
    public static class TextLabelTool
    {
        public static void OnTextLabelRightClick(IView view)
        {
        }

        public static void OnTextLabelHowLineClick(IView view)
        {
        }
    }
}
