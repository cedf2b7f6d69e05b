// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A list of view maps.</summary>
    public class ViewMapCollList : List<IViewMap>
    {
    }
}
