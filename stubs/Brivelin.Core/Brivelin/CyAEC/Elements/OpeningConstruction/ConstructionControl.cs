// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>Shows and edits a window construction.</summary>
    public class ConstructionControl : UserControl
    {
    }
}
