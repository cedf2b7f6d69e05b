// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The terrain element, cut by the stories that reach into it.</summary>
    [Serializable]
    public class TerrainObject
    {
        /// <summary>Rebuilds the terrain's solid; that needs the solid kernel, so the stand-in keeps it as it is.</summary>
        public void Rebuild(bool redraw)
        {
        }
    }
}
