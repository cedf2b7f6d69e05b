// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Picks a file of a catalogue folder.</summary>
    public class CatalogFileSelector : UserControl
    {

    public virtual dynamic File { get; set; }

    public virtual dynamic FileTypeCategory { get; set; }

    public virtual dynamic Category { get; set; }

    public virtual dynamic SplitButton { get; set; }

    public event FileChangedEventHandler FileChanged;
    }
}
