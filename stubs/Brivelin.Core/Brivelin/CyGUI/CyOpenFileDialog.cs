// Stand-in for the program's missing core framework.
using System;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyGUI
{
    /// <summary>Opens a file of a file type: the filter lists the registered loaders, the given one first; tells the file and its loader.</summary>
    public class CyOpenFileDialog
    {
        private readonly CyFileType m_fileType;
        private readonly ILoader m_loader;

        public CyOpenFileDialog(CyFileType fileType, ILoader loader)
        {
            m_fileType = fileType;
            m_loader = loader;
        }

        public string ChosenFile { get; private set; }

        /// <summary>The registered loader of the chosen file's extension, or null.</summary>
        public ILoader ChosenLoader { get; private set; }

        public DialogResult ShowDialog()
        {
            IORegister register = IOManager.IORegistry[m_fileType];
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                IFileLoader first = m_loader as IFileLoader;
                dialog.Filter = first != null
                    ? first.Description + "|" + string.Join(";", Array.ConvertAll(first.Extensions, e => "*." + e.TrimStart('.'))) + "|" + register.LoadableFileTypes
                    : register.LoadableFileTypes;
                DialogResult result = dialog.ShowDialog(Brivelin.CyCore.Application.MDIWindow);
                if (result == DialogResult.OK)
                {
                    ChosenFile = dialog.FileName;
                    ChosenLoader = register.FindLoaderByExtension(Path.GetExtension(dialog.FileName));
                }
                return result;
            }
        }
    }
}
