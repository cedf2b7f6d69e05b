// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Text
{
    /// <summary>The text label tool of the How toolbar: a click starts placing labels (a text with a leader line); a right click shows the text properties.</summary>
    public static class TextLabelTool
    {
        public static void OnTextLabelRightClick(IView view)
        {
            TextTool.ShowProperties();
        }

        public static void OnTextLabelHowLineClick(IView view)
        {
            TextTool.Start(view, true);
        }
    }
}
