// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>The file a file selector now shows.</summary>
    public class FileChangedEventArgs : EventArgs
    {
        public FileChangedEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public virtual bool UseObjectSize { get; set; }
    }
}
