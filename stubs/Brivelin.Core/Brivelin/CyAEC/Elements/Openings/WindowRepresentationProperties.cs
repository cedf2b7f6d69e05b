// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>How a window is drawn in the plan.</summary>
    public class WindowRepresentationProperties : AECProperties
    {
        public WindowRepresentationProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
