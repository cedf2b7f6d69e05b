// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>The objects a pick in a view hit.</summary>
    public class SelectionList : List<Selection>
    {
    }

    /// <summary>Handles <see cref="Document.SelectedObjectsChanging"/>.</summary>
    public delegate void SelectedObjectsChangingEventHandler(Document sender, SelectionList newSelection);
}
