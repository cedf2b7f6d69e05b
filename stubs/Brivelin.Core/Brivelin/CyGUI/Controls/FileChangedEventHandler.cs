// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Handles the change of the file a file selector shows.</summary>
    public delegate void FileChangedEventHandler(object sender, FileChangedEventArgs e);
}
