// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>Picks a file of a catalogue folder.</summary>
    public class CatalogFileSelector : UserControl
    {
    }
}
