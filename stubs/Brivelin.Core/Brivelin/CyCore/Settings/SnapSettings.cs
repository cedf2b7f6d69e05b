// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Settings
{
    /// <summary>The snap settings: on or off, distance, and the object types points snap to.</summary>
    public class SnapSettings : AppSettings.DrawingAidSettings
    {
        public List<Type> SnapableObjects { get; } = new List<Type>();
    }
}
