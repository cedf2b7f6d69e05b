// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>The properties dialog of a model object: its properties in a property grid.</summary>
    public class PropertiesDialog : CyDialog
    {
        public PropertiesDialog(object properties, string title)
        {
            Text = title;
            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = properties };
            Controls.Add(grid);
            grid.BringToFront();
        }

        public static DialogResult Show(object properties, string title)
        {
            using (var dialog = new PropertiesDialog(properties, title))
                return dialog.ShowDialog();
        }
    }
}
