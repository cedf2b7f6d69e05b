// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>The settings of saving a rendered picture of a 3D view (rendering needs the CAD engine).</summary>
    public class RenderHandler
    {
        public RenderHandler(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
        public string FileName { get; set; }
        public int Width { get; set; } = 800;
        public int Height { get; set; } = 600;

        public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags)
        {
            using (var dialog = new PropertiesDialog(this, "Picture"))
            {
                return dialog.ShowDialog(owner);
            }
        }
    }
}
