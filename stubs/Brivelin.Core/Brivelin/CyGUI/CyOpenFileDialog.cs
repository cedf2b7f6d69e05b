// Stand-in for the program's missing core framework.
using System;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyGUI
{
    /// <summary>Opens a file of a registered file type; with a loader, its kind is offered first and the chosen file's loader is told.</summary>
    public class CyOpenFileDialog
    {
        private readonly CyFileType fileType;
        private readonly ILoader loader;

        public CyOpenFileDialog(CyFileType fileType)
        {
            this.fileType = fileType;
        }

        public CyOpenFileDialog(CyFileType fileType, ILoader loader)
            : this(fileType)
        {
            this.loader = loader;
        }

        /// <summary>The file chosen, or null.</summary>
        public string ChosenFile { get; private set; }

        /// <summary>The registered loader of the chosen file's extension, or null.</summary>
        public ILoader ChosenLoader { get; private set; }

        public DialogResult ShowDialog()
        {
            return ShowDialog(Brivelin.CyCore.Application.MDIWindow);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            IORegister register = IOManager.IORegistry[fileType];
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = fileType.ToString();
                IFileLoader first = loader as IFileLoader;
                if (first != null)
                    dialog.Filter = first.Description + "|" + string.Join(";", Array.ConvertAll(first.Extensions, e => "*." + e.TrimStart('.'))) + "|" + register.LoadableFileTypes;
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    ChosenFile = dialog.FileName;
                    ChosenLoader = register.FindLoaderByExtension(Path.GetExtension(dialog.FileName));
                }
                return result;
            }
        }

        public virtual string InitialFile { get; set; }
    }
}
