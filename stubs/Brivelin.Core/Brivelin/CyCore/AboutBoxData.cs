// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>The about box: the product, its version and the loaded plug-ins.</summary>
    public class AboutBoxData
    {
        public string Product
        {
            get { return Application.ProductName; }
        }

        public string Version
        {
            get { return Application.VersionID; }
        }

        public int PlugIns
        {
            get { return Application.PlugIns.Count; }
        }

        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags)
        {
            using (var dialog = new PropertiesDialog(this, Application.ProductName))
            {
                return dialog.ShowDialog(owner);
            }
        }
    }
}
