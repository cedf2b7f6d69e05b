// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Picks a file of a catalogue folder.</summary>
    public class CatalogFileSelector : UserControl
    {
        /// <summary>The file shown (set by the page; the user's choice raises FileChanged).</summary>
        public virtual string File { get; set; }

        public virtual IFileTypeCategory FileTypeCategory { get; set; }

        public virtual CatalogCategoryType Category { get; set; }

        public virtual bool SplitButton { get; set; }

        /// <summary>Which of the catalogue's files are offered (null: all).</summary>
        public ICatalogFilter DisplayFilter { get; set; }

        public event FileChangedEventHandler FileChanged;
    }
}
