// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>Shows and edits a window construction.</summary>
    public class ConstructionControl : UserControl
    {

    public virtual dynamic EditBars(params object[] args)
    {
        return null;
    }

    public virtual dynamic AElement { get; set; }

    public virtual dynamic GetElementIndex(params object[] args)
    {
        return null;
    }

    public virtual dynamic AInfill { get; set; }

    public virtual dynamic AParams { get; set; }

    public virtual dynamic UpdateSketch(params object[] args)
    {
        return null;
    }

    public virtual dynamic InitializeContent(params object[] args)
    {
        return null;
    }

    public event EventHandler ConstructionChanged;
    }
}
