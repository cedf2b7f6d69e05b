// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Picks a file of a catalogue folder.</summary>
    public class CatalogFileSelector : UserControl
    {

    /// <summary>The picked file.</summary>
    public virtual string File { get; set; }

    /// <summary>The kinds of file offered.</summary>
    public virtual Brivelin.CyUtil.IO.IFileTypeCategory FileTypeCategory { get; set; }

    /// <summary>The catalogue folder the files are picked from.</summary>
    public virtual CatalogCategoryType Category { get; set; }

    /// <summary>Whether the button also drops down the recent files.</summary>
    public virtual bool SplitButton { get; set; }

    public event FileChangedEventHandler FileChanged;
    }
}
