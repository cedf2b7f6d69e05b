// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>How a 3D view draws (display mode, background ...).</summary>
    [Serializable]
    public class VisuProperties
    {
        /// <summary>Sets the view map up to draw so (the stand-in's 3D views have nothing to set).</summary>
        public void ApplyToViewMap(ViewMap3D viewMap)
        {
        }
    }
}
