// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>The sun and moon lights of a 3D view.</summary>
    [Serializable]
    public class SunAndMoonProperties
    {
        /// <summary>Sets the view map's lights (the stand-in's 3D views have none).</summary>
        public void ApplyToViewMap(ViewMap3D viewMap)
        {
        }
    }
}
