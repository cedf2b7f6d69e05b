// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyGUI
{
    /// <summary>Opens a file of a registered file type.</summary>
    public class CyOpenFileDialog
    {
        private readonly CyFileType fileType;

        public CyOpenFileDialog(CyFileType fileType)
        {
            this.fileType = fileType;
        }

        /// <summary>The file chosen, or null.</summary>
        public string ChosenFile { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = fileType.ToString();
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    ChosenFile = dialog.FileName;
                return result;
            }
        }
    }
}
