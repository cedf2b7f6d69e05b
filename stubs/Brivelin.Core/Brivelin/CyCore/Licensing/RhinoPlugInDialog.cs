// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore.Licensing
{
    /// <summary>Lists the licensed plug-ins with their licence state; a licence file can be chosen (the stand-in's server takes none).</summary>
    public class RhinoPlugInDialog : Form
    {
        public RhinoPlugInDialog()
        {
            Text = Application.ProductName;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 260);
            var list = new ListView { Name = "plugIns", View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
            list.Columns.Add("Plug-in", 200);
            list.Columns.Add("Licence", 200);
            foreach (IPlugIn plugIn in Application.PlugIns)
            {
                var component = plugIn as ILicenseComponent;
                if (component != null)
                {
                    list.Items.Add(new ListViewItem(new[] { plugIn.Name, component.IsLicensed ? "Licensed" : component.TrialExpired ? "Trial expired" : string.Format("Trial: {0} days", component.TrialDaysLeft) }));
                }
            }
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(close);
            CancelButton = close;
        }
    }
}
