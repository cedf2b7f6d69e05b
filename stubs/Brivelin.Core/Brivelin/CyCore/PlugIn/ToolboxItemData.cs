// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A control that a plug-in shows as a pane of the main window's toolbox.</summary>
    public class ToolboxItemData
    {
        public ToolboxItemData(Control control, string text, Image image)
        {
            Control = control;
            Text = text;
            Image = image;
        }

        public Control Control { get; }
        public string Text { get; }
        public Image Image { get; }
        public string Key { get { return Text; } }
        public string ImageKey { get { return Text; } }
    }
}
