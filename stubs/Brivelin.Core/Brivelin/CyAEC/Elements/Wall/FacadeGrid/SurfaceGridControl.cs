// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
{
    /// <summary>Edits the grid of a facade surface.</summary>
    public class SurfaceGridControl : UserControl
    {

    public virtual dynamic UpdateDialog(params object[] args)
    {
        return null;
    }

    public virtual dynamic Props { get; set; }
    }
}
