// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The values of a building: name and the level its lowest story stands on.</summary>
    [Serializable]
    public class BuildingProperties : BaseProperties
    {
        public double BaseLevel { get; set; }

        public void CopyValuesFrom(BuildingProperties source)
        {
            ObjectName = source.ObjectName;
            BaseLevel = source.BaseLevel;
        }
    }
}
