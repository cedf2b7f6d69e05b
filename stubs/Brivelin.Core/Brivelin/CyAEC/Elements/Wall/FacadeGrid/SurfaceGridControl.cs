// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Elements.Wall.FacadeGrid
{
    /// <summary>Edits the grid of a facade surface.</summary>
    public class SurfaceGridControl : UserControl
    {

    /// <summary>
    /// With <paramref name="toControls"/> the grid properties' values go into the control's editors,
    /// else the editors' values into the properties; the stand-in's control has no editors of its own.
    /// </summary>
    public virtual void UpdateDialog(bool toControls)
    {
    }

    /// <summary>The grid properties the control edits.</summary>
    public virtual FacadeWallGridProperties Props { get; set; }
    }
}
