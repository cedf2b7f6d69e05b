// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Chimney
{
    /// <summary>The properties of a chimney.</summary>
    public class BaseChimneyProperties : AECProperties
    {
        public BaseChimneyProperties(bool readDefaults) : base(typeof(BaseChimney), 0)
        {
        }
    }
}
