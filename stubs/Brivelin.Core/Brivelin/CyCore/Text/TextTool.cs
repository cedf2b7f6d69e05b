// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyCore.Text
{
    /// <summary>The text tool of the How toolbar: a click starts placing texts; a right click shows the properties new texts take.</summary>
    public static class TextTool
    {
        public static void OnTextRightClick(IView view)
        {
            ShowProperties();
        }

        public static void OnTextHow1Click(IView view)
        {
            Start(view, false);
        }

        /// <summary>Puts a text tool (a label tool) on the tool stack of the view's document, ending the running tools.</summary>
        internal static void Start(IView view, bool label)
        {
            if (view != null && view.Document != null)
                view.Document.ToolStack.Push(new TextPlaceTool(view, label), true);
        }

        /// <summary>Shows the properties new texts and labels take (their text and font).</summary>
        internal static void ShowProperties()
        {
            PropertiesDialog.Show(TextPlaceTool.CurrentProperties, "Text");
        }
    }
}
