// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Controls.Layer
{
    /// <summary>Shows the layers of a layout.</summary>
    public class LayoutPreview : Panel
    {

    public virtual object LayoutProperties { get; set; }
    }
}
