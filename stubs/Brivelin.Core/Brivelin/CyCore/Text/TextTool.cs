// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Text
{
    /// <summary>The text tool of the How toolbar; placing text needs the CAD engine's drawing, so a click starts nothing.</summary>
    public static class TextTool
    {
        public static void OnTextRightClick(IView view)
        {
        }

        public static void OnTextHow1Click(IView view)
        {
        }
    }
}
